namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The owner of subscribed expressions; the subscription manager registers each expression with
    /// it.
    /// </summary>
    public interface ISubscriberClient
    {
        void Register(ref aaExpression p_aaExpression);

        void Unregister(ref aaExpression p_aaExpression);
    }
}
