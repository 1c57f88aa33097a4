/*
 * Holds one background entry in four settable properties with no validation. The parameterless
 * constructor leaves the id at 0 and every string null, so callers must expect a null name, artist
 * or image path.
 */
using UnityEngine;

public class DataItemBackground
{
    public DataItemBackground()
    {
        this.BgId = 0;
        this.BgName = null;
        this.BgArtist = null;
        this.BgImgPath = null;
    }
    public DataItemBackground(
        int bgId,
        string bgName,
        string bgArtist,
        string bgImgPath
        )
    {
        this.BgId = bgId;
        this.BgName = bgName;
        this.BgArtist = bgArtist;
        this.BgImgPath = bgImgPath;
    }
    public int BgId { get; set; }
    public string BgName { get; set; }
    public string BgArtist { get; set; }
    public string BgImgPath { get; set; }
}
