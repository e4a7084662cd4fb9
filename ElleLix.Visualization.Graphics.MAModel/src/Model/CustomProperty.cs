namespace ElleLix.Visualization.Graphics.Model
{
    using ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport;
    using ElleLix.Visualization.Services.RuntimeData.TableBase;

    /// <summary>
    /// A custom property of a graphic: its name and the expression that gives its value. Each
    /// change of the value goes to the notifications added.
    /// </summary>
    public class CustomProperty : IDataChange
    {
        private readonly DataChangeList notifications = new DataChangeList();

        public CustomProperty(string name)
        {
            this.Name = name;
        }

        public string Name { get; }

        public Expression Expression { get; internal set; }

        public void AddNotification(IDataChange notification)
        {
            this.notifications.Add(notification);
        }

        public void OnDataChange(ChangePriority priority = ChangePriority.Normal)
        {
            this.notifications.OnDataChange(priority);
        }
    }
}
