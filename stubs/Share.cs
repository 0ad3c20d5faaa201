// Stand-in for the share plugin's Demo, the phone's share sheet: prints what would be shared.
using UnityEngine;

public class Demo
{
    public static Demo Instence = new Demo();

    public void SharLocalIamgeOnclick(string text, string title) => Debug.Log(string.Format("Share \"{0}\": {1}", title, text));
}
