// Stand-in for the configuration side (ElleLix.Configuration), which is not part of this repository: the receiver of a package import's progress.
namespace ElleLix.Configuration
{
    public interface IGalaxyManagerProgressNotify
    {
        void OnProgress(int percentComplete, string statusMessage);

        void OnComplete(EPACKAGEOPERATIONSTATUS operationStatus, string operationStatusMessage);
    }
}
