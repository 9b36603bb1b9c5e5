// Out of the build: CurrentScaleTypeText of MainViewModel.48, moved unchanged. It reads the scale of
// MainModel.CurrentJm.CurrentScaleType, which nothing declares (AnpLib's JudgementMatrix holds no scale type), with ScaleType.T19-T12.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Caliburn.Micro;
using yaanp.Models;
using yaanp.Views;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Controls.Spreadsheet;
using Telerik.Windows.Diagrams.Core;
using Telerik.Windows.Documents.Spreadsheet.Model;
using AnpLib;
using Jace;
using ScaleType = AnpLib.JudgementMatrix.ScaleType;
using ProjectType = AnpLib.Common.ProjectType;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        public string CurrentScaleTypeText
        {
            // Built from the current judgement matrix on every read, not from the backing field. A
            // null model or matrix, or an unlisted scale, shows the 1-9 text (ScaleType0).
            get => _model?.CurrentJm == null
                ? Application.Current.Resources["ScaleType0"].ToString()
                : (_model.CurrentJm.CurrentScaleType switch
                {
                    ScaleType.T19 => Application.Current.Resources["ScaleType0"]
                        .ToString(),
                    ScaleType.T15 => Application.Current.Resources["ScaleType1"]
                        .ToString(),
                    ScaleType.T13 => Application.Current.Resources["ScaleType2"]
                        .ToString(),
                    ScaleType.T12 => Application.Current.Resources["ScaleType3"]
                        .ToString(),
                    _ => Application.Current.Resources["ScaleType0"].ToString()
                });
            // Assigning any value raises the change notification, which makes bindings re-read the
            // text derived in the getter.
            set
            {
                _currentScaleTypeText = value;
                NotifyOfPropertyChange(() => CurrentScaleTypeText);
            }
        }

    }
}
