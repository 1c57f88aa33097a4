// Stand-in for the MMD4Mecanim plug-in's model component: its list of face animations, each a face
// file played with an animator state.
using System;
using UnityEngine;

public class MMD4MecanimModel : MonoBehaviour
{
    [Serializable]
    public class Anim
    {
        public TextAsset animFile;
        public string animatorStateName;
    }

    public Anim[] animList = new Anim[0];
}
