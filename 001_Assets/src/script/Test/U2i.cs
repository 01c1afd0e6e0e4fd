/*
 * Captures the screen to PNG files in a Documents folder it derives from Application.dataPath.
 * jietu_icon starts a coroutine that waits for the frame to finish rendering and reads the screen
 * into an RGB24 texture. It writes that texture as Screenshot.png, then hands it to make_icon,
 * which scales it to 200x200, writes small.png and destroys the large texture. DoScreenShot does
 * the region capture and the scaling in one coroutine.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class U2i : MonoBehaviour
{
    public U2i()
    {
        
    }

    public void jietu_icon()
    {
        StartCoroutine(DoScreenShotFull(new Vector2(0, 0), new Vector2(Screen.width, Screen.height)));
    }

    IEnumerator DoScreenShotFull(Vector2 startPos, Vector2 endPos)
    {
        // ReadPixels must run after the frame has rendered, or it reads an incomplete back buffer.
        yield return new WaitForEndOfFrame();

        // Size is |end − start − 2| per axis, so a 1136x640 screen gives a 1134x638 texture.
        Texture2D tex = new Texture2D((int)Mathf.Abs(endPos.x - startPos.x - 2), (int)Mathf.Abs(endPos.y - startPos.y - 2), TextureFormat.RGB24, false);
        // Flips y from a top-left origin to the bottom-left origin ReadPixels uses: for start
        // (0,0) and end (1136,640), the y start is 640 − 640 = 0.
        tex.ReadPixels(new Rect(
            startPos.x < endPos.x ? startPos.x : endPos.x, 
            startPos.y < endPos.y ? Screen.height - endPos.y : Screen.height - startPos.y,
            Mathf.Abs(endPos.x - startPos.x - 2),
            Mathf.Abs(endPos.y - startPos.y - 2)
            ), 0, 0);
        tex.Apply();
        byte[] bytes = tex.EncodeToPNG();

        print("datapath:" + Application.dataPath);
        print("d_path"+getiPhoneDocumentsPath());

        FileStream fs = new FileStream(getiPhoneDocumentsPath() + "/Screenshot.png", FileMode.Create);
        BinaryWriter w = new BinaryWriter(fs);
        w.Write(bytes);
        w.Close();
        fs.Close();
        //制作icon
        StartCoroutine(make_icon(tex));
    }


    IEnumerator DoScreenShot(Vector2 startPos, Vector2 endPos)
    {
        Debug.Log(new Rect(startPos.x < endPos.x ? startPos.x : endPos.x, startPos.y < endPos.y ? Screen.height - endPos.y : Screen.height - startPos.y, Mathf.Abs(endPos.x - startPos.x - 2), Mathf.Abs(endPos.y - startPos.y - 2)));
        yield return new WaitForEndOfFrame();
        Texture2D tex = new Texture2D((int)Mathf.Abs(endPos.x - startPos.x - 2), (int)Mathf.Abs(endPos.y - startPos.y - 2), TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(startPos.x < endPos.x ? startPos.x : endPos.x, startPos.y < endPos.y ? Screen.height - endPos.y : Screen.height - startPos.y, Mathf.Abs(endPos.x - startPos.x - 2), Mathf.Abs(endPos.y - startPos.y - 2)), 0, 0);
        tex.Apply();

        Texture2D newtext = scaleTexture(tex, 200, 200);

        byte[] bytes = newtext.EncodeToPNG();

        FileStream fs = new FileStream(getiPhoneDocumentsPath() + "/small.png", FileMode.Create);
        BinaryWriter w = new BinaryWriter(fs);
        w.Write(bytes);
        w.Close();
        fs.Close();

        //把大的销毁释放资源
        Destroy(tex);
    }

    IEnumerator make_icon(Texture2D tex)
    {
        yield return new WaitForEndOfFrame();

        Texture2D newtext = scaleTexture(tex, 200, 200);

        byte[] bytes = newtext.EncodeToPNG();

        FileStream fs = new FileStream(getiPhoneDocumentsPath() + "/small.png", FileMode.Create);
        BinaryWriter w = new BinaryWriter(fs);
        w.Write(bytes);
        w.Close();
        fs.Close();

        //把大的销毁释放资源
        Destroy(tex);
    }

    public Texture2D scaleTexture(Texture2D source, int targetWidth, int targetHeight)
    {
        // Built with mipmaps. GetPixels(0) reads level 0, which holds exactly targetWidth ×
        // targetHeight colors.
        Texture2D result = new Texture2D(targetWidth, targetHeight, source.format, true);

        //每一个像素(通过x,y坐标计算出)
        Color[] rpixels = result.GetPixels(0);

        //等比例缩放
        float incX = ((1.0f / source.width) * ((float)source.width / targetWidth));
        // Both factors reduce to 1/target, a normalized step: for 200 it is 0.005. Pixel px
        // samples u = (px % 200)·0.005 and v = floor(px / 200)·0.005 bilinearly, so px 401 reads
        // (0.005, 0.01).
        float incY = ((1.0f / source.height) * ((float)source.height / targetHeight));

        //循环生成像素数组
        for (int px = 0; px < rpixels.Length; px++)
        {
            rpixels[px] = source.GetPixelBilinear(incX * ((float)px % targetWidth), incY * Mathf.Floor(px / targetWidth));
        }
        //赋值像素Texture2D
        result.SetPixels(rpixels, 0);
        result.Apply();
        //返回结果
        return result;
    }
    //注意，android等Unity3D版本中，注意权限，自行在AndroidManifest.xml文件中添加WRITE_EXTERNAL_STORAGE权限
    public string getiPhoneDocumentsPath()
    {
        // Drops the last five characters and then the last path segment before appending
        // "/Documents". For example, "/a/b/App.app/Data" becomes "/a/b/App.app", then "/a/b", then
        // "/a/b/Documents".
        string _path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);

        _path = _path.Substring(0, _path.LastIndexOf('/'));

        return _path + "/Documents";
    }
}
