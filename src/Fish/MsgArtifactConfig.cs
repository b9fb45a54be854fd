/*
 * Keeps the reply's dict and desc objects as raw JSON, unparsed.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Artifact upgrade config ("game_get_artifact_upgrade_conf"), kept as sent.
    /// </summary>
    public class MsgArtifactConfig : MsgBase
    {
        public JObject dict;
        public JObject desc;

        public MsgArtifactConfig(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            // The as cast leaves a field null when its key is missing or not an object.
            dict = result["dict"] as JObject;
            desc = result["desc"] as JObject;
        }
    }
}
