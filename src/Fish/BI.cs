using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Business-intelligence reports: an event id and optional values (key, value pairs or a
    /// single value). Nothing is sent; each report is logged and kept in reports.
    /// </summary>
    public class BI
    {
        public static BI Inst { get; } = new BI();

        public readonly List<(int id, object[] args)> reports = new List<(int id, object[] args)>();

        public void ReportBi(int id, params object[] args)
        {
            args = args ?? new object[0];
            reports.Add((id, args));
            Debug.Log("BI " + id + (args.Length > 0 ? " " + string.Join(",", args) : ""));
        }

        /// <summary>Reports the event only the first time on this device.</summary>
        public void ReportBiJustOnce(int id)
        {
            string key = "bi_once_" + id;
            if (PlayerPrefs.GetInt(key, 0) != 0)
                return;
            PlayerPrefs.SetInt(key, 1);
            ReportBi(id);
        }
    }
}
