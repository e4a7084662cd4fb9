// Stand-in for the script engine (ElleLix.QuickScript), which is not part of this repository: a running script whose timer can be restarted.
namespace ElleLix.QuickScript.Contracts
{
    /// <summary>
    /// A script that runs on a timer; ResetScriptTimer starts its period again.
    /// </summary>
    public interface IResetScriptTimer
    {
        void ResetScriptTimer();
    }
}
