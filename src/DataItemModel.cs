/*
 * Holds one model entry: an id, five strings and an int named as a related motion id, all public,
 * settable and unchecked.
 */
using UnityEngine;

public class DataItemModel
{
    public DataItemModel()
    {
        // An empty entry has both ints at 0 and every string null.
        this.ModelId = 0;
        this.ModelName = null;
        this.ModelArtist = null;
        this.ModelPath = null;
        this.ModelImgPath = null;
        this.ModelImgThumbnailPath = null;
        this.ModelRelatedMotionId = 0;
    }
    public DataItemModel(
        int modelId,
        string modelName,
        string modelArtist,
        string modelPath,
        string modelImgPath,
        string modelImgThumbnailPath,
        int modelRelatedMotionId
        )
    {
        // Arguments are stored in declared order. The five string parameters sit side by side, so
        // a swapped pair still compiles and only shows up as wrong data.
        this.ModelId = modelId;
        this.ModelName = modelName;
        this.ModelArtist = modelArtist;
        this.ModelPath = modelPath;
        this.ModelImgPath = modelImgPath;
        this.ModelImgThumbnailPath = modelImgThumbnailPath;
        this.ModelRelatedMotionId = modelRelatedMotionId;
    }
    public int ModelId { get; set; }
    public string ModelName { get; set; }
    public string ModelArtist { get; set; }
    public string ModelPath { get; set; }
    public string ModelImgPath { get; set; }
    public string ModelImgThumbnailPath { get; set; }
    public int ModelRelatedMotionId { get; set; }
}
