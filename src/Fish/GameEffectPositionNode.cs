using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Marks a point of a boss model (where coins burst, where a chain is anchored); the boss
    /// effects find these with GetComponent(s)InChildren.
    /// </summary>
    public class GameEffectPositionNode : MonoBehaviour
    {
    }
}
