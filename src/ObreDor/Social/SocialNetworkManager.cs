/*
 * Keeps one network object per SocialNetworkEnum value and tracks which one is current. Networks
 * are made on first request and cached, so choosing the same network again yields the same object.
 * CurrentSocial falls back to VK on its first read.
 */
using System;
using System.Collections.Generic;

namespace ObreDor.Social
{
    public static class SocialNetworkManager
    {
        private static readonly Dictionary<SocialNetworkEnum, ISocialNetwork> networks = new Dictionary<SocialNetworkEnum, ISocialNetwork>();
        private static ISocialNetwork current;

        public static event Action SocialNetworkChanged;

        // VK until another is chosen.
        public static ISocialNetwork CurrentSocial
        {
            get { return current ?? (current = Network(SocialNetworkEnum.VK)); }
        }

        public static void ChooseSocialNetwork(SocialNetworkEnum socialNetwork)
        {
            ISocialNetwork chosen = Network(socialNetwork);
            // Comparing through CurrentSocial makes VK current first, so choosing VK before
            // anything else returns here and raises no SocialNetworkChanged; choosing FB then sets
            // FB current and raises it once.
            if (chosen == CurrentSocial)
            {
                return;
            }
            current = chosen;
            SocialNetworkChanged.CallCallback();
        }

        // Each network is made once, named "vk" or "fb".
        private static ISocialNetwork Network(SocialNetworkEnum socialNetwork)
        {
            ISocialNetwork network;
            if (!networks.TryGetValue(socialNetwork, out network))
            {
                networks[socialNetwork] = network = new SocialNetworkStandIn(socialNetwork.ToString().ToLowerInvariant());
            }
            return network;
        }
    }
}
