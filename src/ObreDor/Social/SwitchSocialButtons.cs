/*
 * At start, shows only the button group whose name matches the current network, "vk" or "fb"; any
 * other name hides both.
 */
using UnityEngine;

namespace ObreDor.Social
{
    public class SwitchSocialButtons : MonoBehaviour
    {
        public GameObject vkRoot;
        public GameObject fbRoot;

        void Start()
        {
            var current = SocialNetworkManager.CurrentSocial;
            vkRoot.SetActive(current.name == "vk");
            fbRoot.SetActive(current.name == "fb");
        }
    }
}
