/*
 * Singleton for growth-gift packages, null until assigned, and a finished flag that starts true.
 */
using System.Collections.Generic;

namespace Fish
{
    public class GrowthGiftData
    {
        public static GrowthGiftData inst = new GrowthGiftData();
        public List<MsgGrowthGiftInfo.Package> packages;
        public bool finished = true;
        public GrowthGiftData()
        {
            
        }
    }
}
