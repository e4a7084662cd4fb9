// Stand-in for StudioToolkitWrapper.ExprType (the missing C++/CLI wrapper): the type an expression's result is given as.
namespace StudioToolkitWrapper
{
    public enum ExprType
    {
        Number,
        String,
    }
}
