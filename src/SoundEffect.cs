using System.Collections.Generic;
using System.IO;

/// <summary>
/// The audition cache record (StreamingAssets/Audio/Recod.txt): which remote mp3 was unpacked to
/// which local file.
/// </summary>
public class SoundEffect
{
    public List<SoundEffectItem> SoundEffectList = new List<SoundEffectItem>();

    //已缓存的本地路径，没有则为null
    public string IsExit(string url)
    {
        SoundEffectItem item = SoundEffectList.FindLast(x => x.mUlr == url);
        return item != null && File.Exists(item.mPath) ? item.mPath : null;
    }

    //写入前整理：每个地址只留最后一项，去掉文件已不在的
    public void Switch()
    {
        List<SoundEffectItem> list = new List<SoundEffectItem>();
        foreach (SoundEffectItem item in SoundEffectList)
        {
            list.RemoveAll(x => x.mUlr == item.mUlr);
            if (File.Exists(item.mPath))
            {
                list.Add(item);
            }
        }
        SoundEffectList = list;
    }
}
