namespace yaanp.ViewModels{using AnpLib.Algorithm;using Microsoft.Win32;using System.Linq;using System.Text;using System.Windows;using Screen = Caliburn.Micro.Screen;public partial class MainViewModel:Screen{
public void WjxWizardCompleted(){IsBackstageOpen=false;
_ribbonViewMain.Backstage.SelectedIndex=0;
}
}
}
