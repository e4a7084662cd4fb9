using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using ElleLix.Client.Navigation;
using ElleLix.Client.Navigation.Action;
using ElleLix.Client.Navigation.Internal;
using ElleLix.Client.ViewApp;
using ElleLix.Client.ViewApp.CommonTypes;
using ElleLix.Visualization.Client.Application;
using ElleLix.Visualization.Client.Application.View;

namespace ElleLix.Client.Navigation.Internal.Action.Tests
{
    /// <summary>
    /// The view application host's part (the host is not here): the running application hands this IShowContent
    /// to the actions, each pane of its screen keeps the display shown in it (a multi-content pane keeps several),
    /// and the actions of a navigation model's current item run when the model announces it. Contents it does
    /// not know are not found, and its screen's own layout cannot be shown in one of its panes.
    /// </summary>
    internal sealed class HostExample : IShowContent
    {
        private readonly string screenLayout;
        private readonly HashSet<string> contents;

        public HostExample(string screenLayout, params string[] contents)
        {
            this.screenLayout = screenLayout;
            this.contents = new HashSet<string>(contents);
            var services = new ServiceContainer();
            services.AddService(typeof(IShowContent), this);
            this.Application = new ViewApplication(services);
        }

        public void Run(NavigationModel model)
        {
            model.PropertyChanged += (sender, e) =>
            {
                foreach (NavigationAction action in ((NavigationItemInternal)model.CurrentItem).Actions.Where(a => a.CanExecute()))
                {
                    action.Execute(new ActionParameters());
                }
            };
        }

        public ViewApplication Application { get; }

        public Dictionary<string, List<Display>> Panes { get; } = new Dictionary<string, List<Display>>();

        public HashSet<string> MultiContentPanes { get; } = new HashSet<string>();

        public IEnumerable<string> Shown(string pane) =>
            this.Panes.TryGetValue(pane, out var displays) ? displays.Select(d => d.DisplayName) : Enumerable.Empty<string>();

        public void ShowInPane(ShowInPaneParameters parameters, bool useOneDispatcherCall, Content content)
        {
            if (parameters.Content == this.screenLayout)
            {
                throw new ShowContentException(ShowContentFailReason.RecursiveLayout);
            }

            if (!this.contents.Contains(parameters.Content))
            {
                throw new ShowContentException(ShowContentFailReason.ContentNotFound);
            }

            var display = new Display((string)parameters.Content, new System.Windows.FrameworkElement());
            parameters.OnInitializeDisplay?.Invoke(display);
            if (!this.Panes.ContainsKey(parameters.Pane) || !this.MultiContentPanes.Contains(parameters.Pane))
            {
                this.Panes[parameters.Pane] = new List<Display>();
            }

            this.Panes[parameters.Pane].RemoveAll(d => d.DisplayName == (string)parameters.Content);
            this.Panes[parameters.Pane].Add(display);
        }

        public void ClearPane(string layoutId, string paneName, IEnumerable<string> contentNames, string panePath, bool clearContent)
        {
            this.Panes[paneName].RemoveAll(d => contentNames.Contains(d.DisplayName));
        }

        public void ClearPane(string layoutId, string paneName, bool clearContent, string panePath)
        {
            this.Panes.Remove(paneName);
        }
    }
}
