using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On a clothing model: binds its SkinnedMeshRenderer to the character's bones of the same
/// names, found under target (the body) and target2 (the head).
/// </summary>
public class Equipmentizer : MonoBehaviour
{
    public GameObject target;
    public GameObject target2;

    public void FixMe()
    {
        Dictionary<string, Transform> boneMap = new Dictionary<string, Transform>();
        AddBones(boneMap, target);
        AddBones(boneMap, target2);

        SkinnedMeshRenderer myRenderer = GetComponent<SkinnedMeshRenderer>();
        // A new array is built and assigned back whole because the renderer's bones getter returns
        // a copy, so editing it in place would not take effect.
        Transform[] newBones = new Transform[myRenderer.bones.Length];
        for (int i = 0; i < newBones.Length; i++)
        {
            Transform bone = myRenderer.bones[i];
            newBones[i] = bone != null && boneMap.ContainsKey(bone.name) ? boneMap[bone.name] : bone;
        }
        myRenderer.bones = newBones;

        if (myRenderer.rootBone != null && boneMap.ContainsKey(myRenderer.rootBone.name))
            myRenderer.rootBone = boneMap[myRenderer.rootBone.name];
    }

    void AddBones(Dictionary<string, Transform> boneMap, GameObject root)
    {
        if (root == null)
            return;

        foreach (Transform bone in root.GetComponentsInChildren<Transform>())
            boneMap[bone.name] = bone;

        SkinnedMeshRenderer rootRenderer = root.GetComponent<SkinnedMeshRenderer>();
        if (rootRenderer != null)
        {
            foreach (Transform bone in rootRenderer.bones)
                if (bone != null)
                    boneMap[bone.name] = bone;
        }
    }
}
