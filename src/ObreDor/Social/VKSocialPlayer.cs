/*
 * Player record for VK, built from a parsed JSON dictionary, whose Id carries a "vk" prefix.
 */
using System.Collections.Generic;

namespace ObreDor.Social
{
    public class VKSocialPlayer : SocialPlayer
    {
        public override string Id
        {
            // For a raw id of 123 this returns "vk123".
            get { return "vk" + id; }
        }

        public static VKSocialPlayer DeserializeJson(Dictionary<string, object> dict)
        {
            return new VKSocialPlayer()
            {
                id = dict["id"].ToString(),
                name = dict["first_name"].ToString(),
                surname = dict["last_name"].ToString(),
                textureUrl = dict["photo_100"].ToString(),
            };
        }
    }
}
