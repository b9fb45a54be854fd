/*
 * Adds two transform references and otherwise behaves exactly like FishView.
 */
using UnityEngine;

namespace Fish
{
    public class FishView1505 : FishView
    {
        public Transform lightTran;
        public Transform rootTran;

    }
}
