/*
 * Has no members of its own; all behaviour comes from FishView.
 */
using UnityEngine;

namespace Fish
{
    public class FishView1503 : FishView
    {
        
    }
}
