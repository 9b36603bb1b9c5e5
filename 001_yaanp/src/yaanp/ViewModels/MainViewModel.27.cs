/*
 * Closing the wizard shuts the backstage and resets it to its first tab. OpenWjxSurvey rebuilds
 * the current model from its own JSON with ModelParser and validates it. On success it copies the
 * parsed control layers, clusters and networks back into the model. If experts exist, it lists
 * them and asks whether to keep them, then asks for a .mdz file and hands it to StartWjxImport. A
 * validation error or an exception shows a message, clears the diagram and returns before any file
 * is chosen.
 */
namespace yaanp.ViewModels{using AnpLib.Algorithm;using Microsoft.Win32;using System.Linq;using System.Text;using System.Windows;using Screen = Caliburn.Micro.Screen;public partial class MainViewModel:Screen{
public void WjxWizardCompleted(){IsBackstageOpen=false;
_ribbonViewMain.Backstage.SelectedIndex=0;
}

public void OpenWjxSurvey(){string json;
// The model goes through JSON so the parser can rebuild it with the model's size limits.
try{json=(string)(_model.SaveJson());
_modelParser=new ModelParser(ModelType,json,false,_model.MaxElementNumberOfCtrlLayer,_model.MaxNetworkNumber,_model.MaxElementNumberOfNetwork,_model.MaxExpertNumber);
// Any reported problem stops the import here.
if(CheckModelAll(_modelParser).Count>0){string str=Application.Current.Resources["CRITICAL_ERROR"].ToString();
string detail=Application.Current.Resources["ERROR_NETWORK_DIAGRAM"].ToString();
string title=Application.Current.Resources["MAIN_WINDOWS_TITLE"].ToString();
System.Windows.MessageBox.Show(str+" "+detail,title,System.Windows.MessageBoxButton.OK,System.Windows.MessageBoxImage.Asterisk);
ClearAndDisableNetworkDiagram();
return;
}
_model.ControlLayers=((AnpLib.DataStructure.AnpModel)(_modelParser.ModelBackup)).ControlLayers;
_model.Clusters=((AnpLib.DataStructure.AnpModel)(_modelParser.ModelBackup)).Clusters;
_model.Networks=((AnpLib.DataStructure.AnpModel)(_modelParser.ModelBackup)).Networks;
_model.AnpModel=_modelParser.ModelBackup;
// The diagram is cleared on success as well as on failure.
ClearAndDisableNetworkDiagram();
}
catch(System.Exception){string str=Application.Current.Resources["CRITICAL_ERROR"].ToString();
string msg=Application.Current.Resources["ERROR_NETWORK_DIAGRAM"].ToString();
string title=Application.Current.Resources["MAIN_WINDOWS_TITLE"].ToString();
System.Windows.MessageBox.Show(str+" "+msg,title,System.Windows.MessageBoxButton.OK,System.Windows.MessageBoxImage.Asterisk);
ClearAndDisableNetworkDiagram();
return;
}
// At most five experts are named. For example, seven experts named A to G give "1 A 2 B 3 C 4 D 5
// E...".
if(_model.Experts!=null&&Enumerable.Count(_model.Experts)>0){int num;
if(Enumerable.Count(_model.Experts)<=5){num=Enumerable.Count(_model.Experts);
}
else{num=5;
}
StringBuilder builder=new StringBuilder();
for(int i=0;
i<num;
i++){if(i!=0){builder.Append(" ");
}
builder.Append(string.Concat((i + 1).ToString()," ",_model.Experts[i].Name));
}
if(Enumerable.Count(_model.Experts)>num){builder.Append("...");
}
string caption=Application.Current.Resources["WJX_SURVEY_TITLE"].ToString();
string intro=Application.Current.Resources["WJX_SURVEY_EXPERTS"].ToString();
string browser=Application.Current.Resources["WJX_SURVEY_BROWSER"].ToString();
string confirm=Application.Current.Resources["WJX_SURVEY_CONFIRM"].ToString();
// Answering No empties the expert list before the import starts.
if(MessageBox.Show(string.Concat(new string[]{intro," ",builder.ToString()," ",browser," ",confirm}),caption,MessageBoxButton.YesNo,MessageBoxImage.Question)==MessageBoxResult.No){_model.Experts.Clear();
}
}
CurrentSelectedIndex=0;
string filter=Application.Current.Resources["WJX_FILE_FILTER"].ToString();
OpenFileDialog dialog=new OpenFileDialog();
dialog.Filter=filter+"|*.mdz";
dialog.Multiselect=false;
dialog.Title=Application.Current.Resources["WJX_OPEN_FILE_TITLE"].ToString();
// Cancelling the dialog returns false or null, so no import happens.
System.Nullable<bool> ok=dialog.ShowDialog((Window)(_model.MainWindow));
if(ok==true){StartWjxImport((string)(dialog.FileName));
}
}
}
}
