/*
 * Receives picked images from either platform plugin and hands a file path to the panel set by
 * PickImage. Android replies carry a file name under persistentDataPath. iOS replies carry base64
 * image data, which is first decoded and saved as a JPEG through ImageUtil.
 */
using UnityEngine.UI;
using UnityEngine;

public class PluginImageRec : MonoBehaviour,
    AndroidPluginMain.IAndroidMessageReceiver,
    IOSPluginMain.IOSMessageReciever
{
    public PanelBase pBase;
    public void OnReceiveAndroidMessage(string tag, string content)
    {
        if (tag.Equals(AndroidPluginMain.MSG_TAG_IMGPICK))
        {
            string path = Application.persistentDataPath + "/" + content;
            if (pBase!=null)
            {
                pBase.SetTextureToObject(path);
            }
        }
    }

    public void OnIOSMessageRecieved(IOSPluginMain.PluginMessageType msgType, string content)
    {
        if (msgType == IOSPluginMain.PluginMessageType.IMAGE_PICK_RESULT)
        {
            Texture2D tex = IOSPluginMain.Base64StringToTexture2D(content);
            string path = ImageUtil.SaveImage(tex);
            if (pBase!=null)
            {
                pBase.SetTextureToObject(path);
            }
        }
    }

   void Start()
    {
        LGStatic.plugin.AddAndroidMessageReciever(this);
    }

    public void PickImage(PanelBase p)
    {
        pBase = p;
        // Always asks for the gallery rather than the camera; the reply arrives later through the
        // receiver methods.
        LGStatic.plugin.GetImagePick(false);
    }
}
