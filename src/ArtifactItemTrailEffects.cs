/*
 * Holds an inspector-assigned array of transforms; its Start and Update methods are empty.
 */
using Fish;
using UnityEngine;

public class ArtifactItemTrailEffects : MonoBehaviour
{
    public Transform[] effects;

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
