// Stand-in for the Spine runtime (spine-unity): the renderer's side is not rebuilt; the
// animation component and its skeleton keep what they are told, for the host's screen.
using System.Collections.Generic;
using UnityEngine;

public class SkeletonDataAsset : Object
{
    public SkeletonDataAsset(string name) { this.name = name; }
}

public class SkeletonAnimation : MonoBehaviour
{
    public SkeletonDataAsset skeletonDataAsset;
    public float timeScale = 1;
    public bool loop;
    public string animationName;
    public Spine.Skeleton skeleton = new Spine.Skeleton();
}

namespace Spine
{
    public class Skeleton
    {
        public string skin;
        public readonly Dictionary<string, string> attachments = new Dictionary<string, string>();
        public void SetSkin(string skinName) => skin = skinName;
        public void SetSlotsToSetupPose() => attachments.Clear();
        public void SetAttachment(string slotName, string attachmentName) => attachments[slotName] = attachmentName;
    }
}
