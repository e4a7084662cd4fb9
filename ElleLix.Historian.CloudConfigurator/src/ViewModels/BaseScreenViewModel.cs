using System;

namespace ElleLix.Historian.CloudConfigurator.ViewModels
{
    public abstract class BaseScreenViewModel : BaseViewModel
    {
        protected BaseScreenViewModel()
        {
            // Every screen gets its own progress control, so it is non-null unless replaced
            // through the public setter.
            this.ProgressControl = new ProgressControlViewModel();
        }

        /// <summary>
        /// Gets or sets the ViewModel for the Progress control
        /// </summary>
        public ProgressControlViewModel ProgressControl { get; set; }
                
    }
}
