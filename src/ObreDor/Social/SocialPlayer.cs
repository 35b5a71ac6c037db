/*
 * Holds a social network user's fields. Id is the raw id unless a subclass overrides it.
 * GetTexture loads the picture on its first call and hands back the kept texture afterwards.
 */
using System;
using UnityEngine;

namespace ObreDor.Social
{
    public class SocialPlayer
    {
        public string id;
        public string name;
        public string surname;
        public string textureUrl;

        private Texture texture;

        public virtual string Id
        {
            get { return id; }
        }

        public string DisplayName
        {
            // A missing part stays as a bare space: name "Ann" with a null surname gives "Ann ".
            get { return name + " " + surname; }
        }

        // Loads the picture once and keeps it.
        public void GetTexture(Action<Texture> callback)
        {
            if (texture == null)
            {
                texture = new WWW(textureUrl).texture;
            }
            callback.CallCallback(texture);
        }
    }
}
