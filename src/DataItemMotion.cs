/*
 * Holds one motion entry along with fields named for its music track: two int ids and eleven
 * strings, all public, settable and unchecked. Either constructor builds an instance, and any
 * property can change afterwards.
 */
using UnityEngine;

public class DataItemMotion
{
    public DataItemMotion()
    {
        // An instance made this way has both ids at 0 and all eleven strings null, including the
        // music fields, so each path needs a null check before use.
        this.MotionId = 0;
        this.MotionName = null;
        this.MotionArtist = null;
        this.MotionDancer = null;
        this.MotionPath = null;
        this.MotionFacePath = null;
        this.MotionStateName = null;
        this.MotionImgPath = null;
        this.MotionImgThumbnailPath = null;
        this.MotionRelatedModelId = 0;
        this.MusicName = null;
        this.MusicArtist = null;
        this.MusicPath = null;
    }
    public DataItemMotion(
        int motionId,
        string motionName,
        string motionArtist,
        string motionDancer,
        string motionPath,
        string motionFacePath,
        string motionStateName,
        string motionImgPath,
        string motionImgThumbnailPath,
        int motionRelatedModelId,
        string musicName,
        string musicArtist,
        string musicPath
        )
    {
        // Each of the thirteen arguments goes to the property in the same position. Only motionId
        // and motionRelatedModelId are ints, so the compiler does not catch two mixed-up string
        // arguments, such as motionPath and motionFacePath.
        this.MotionId = motionId;
        this.MotionName = motionName;
        this.MotionArtist = motionArtist;
        this.MotionDancer = motionDancer;
        this.MotionPath = motionPath;
        this.MotionFacePath = motionFacePath;
        this.MotionStateName = motionStateName;
        this.MotionImgPath = motionImgPath;
        this.MotionImgThumbnailPath = motionImgThumbnailPath;
        this.MotionRelatedModelId = motionRelatedModelId;
        this.MusicName = musicName;
        this.MusicArtist = musicArtist;
        this.MusicPath = musicPath;
    }
    public int MotionId { get; set; }
    public string MotionName { get; set; }
    public string MotionArtist { get; set; }
    public string MotionDancer { get; set; }
    public string MotionPath { get; set; }
    public string MotionFacePath { get; set; }
    public string MotionStateName { get; set; }
    public string MotionImgPath { get; set; }
    public string MotionImgThumbnailPath { get; set; }
    public int MotionRelatedModelId { get; set; }
    public string MusicName { get; set; }
    public string MusicArtist { get; set; }
    public string MusicPath { get; set; }
}
