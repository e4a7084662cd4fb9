namespace ElleLix.Visualization.GraphicLibrary
{
    using System;

    /// <summary>
    /// The user interface a running graphic asks for security checks: verifying or validating
    /// the user before a secured write, acknowledging an alarm with a signature, and whether no
    /// security is in force. A result of 1 means the action may go ahead.
    /// </summary>
    public interface IRuntimeContainerHostUI
    {
        short VerifyCurrentUser(string tagname, string attemptedvalue, out Guid securedUserID, ref string writeComment,
                                ref string reasonDescription, ref bool bWriteAttempted,
                                bool signedWrite, bool isCommentEditable,
                                short commentEnforcement, string[] predefinedCommentList);

        short ValidateCurrentUser(string tagname, string attemptedvalue, out Guid securedUserID, out Guid verifiedUserID, ref string writeComment,
                                  ref string reasonDescription, ref bool bWriteAttempted,
                                  bool signedWrite, bool isCommentEditable,
                                  short commentEnforcement, string[] predefinedCommentList);

        short VerifyAckAlarm(bool isSignatureRequired, ref string ackComment, bool isAckCommentEditable, string titleBarCaption, string messageCaption, out Guid uuid);

        void SendReasonDescriptionInfo(string strReasonDescription);

        bool IsNoneSecurityActive();
    }
}
