/*
 * Carries a notification's name, type, count and report flag as public fields.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
	public class NotifyBase
	{
		public string _name;
		public int _type;
		public int _count;
		public bool _report;
	}
}
