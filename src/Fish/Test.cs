/*
 * Declares an empty Unity component with no fields or behaviour.
 */
using UnityEngine;

namespace Fish
{
    public class Test : MonoBehaviour
    {
    }
}
