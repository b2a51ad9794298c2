// Stand-in for the SMSSDK Unity plugin (cn.SMSSDK.Unity), the iOS path for SMS verification codes:
// the handler interface, the code and action kinds, and SMSSDK, whose calls are only logged.
// (cn.SMSSDK.Unity.UserInfo is the project's own, in src.)
using UnityEngine;

namespace cn.SMSSDK.Unity
{
    /// <summary>Receives the outcome of an SMSSDK action (action is an ActionType as int).</summary>
    public interface SMSSDKHandler
    {
        void onComplete(int action, object resp);
        void onError(int action, object resp);
    }

    public enum CodeType { TextCode, VoiceCode }

    public enum ActionType { GetCode = 1, CommitCode = 2 }

    public class SMSSDK : MonoBehaviour
    {
        /// <summary>Asks for a code to be sent to the phone (logged only).</summary>
        public void getCode(CodeType type, string phoneNumber, string zone)
        {
            Debug.Log("SMSSDK: getCode " + type + " " + zone + " " + phoneNumber);
        }

        /// <summary>Checks a code the user typed (logged only).</summary>
        public void commitCode(string phoneNumber, string zone, string code)
        {
            Debug.Log("SMSSDK: commitCode " + zone + " " + phoneNumber + " " + code);
        }
    }
}
