/*
 * Loads the game's configuration lazily. The first read of CurrentConfiguration parses the
 * Configuration text asset with MiniJSON and fills a Configuration through SerializableClass.Load.
 * Later reads get the same object. PlatformConfiguration picks the per-platform ad ids from it.
 */
using System.Collections.Generic;
using ObreDor.Configurator.Fields;
using ObreDor.MiniJSON;
using UnityEngine;

namespace ObreDor.Configurator
{
	/// <summary>
	/// The game's ids, read once from Resources/Configuration (JSON).
	/// </summary>
	public static class Configurator
	{
		static Configuration configuration;

		public static Configuration CurrentConfiguration
		{
			get
			{
				if (configuration == null)
				{
					configuration = new Configuration();
					configuration.Load(Json.Deserialize(Resources.Load<TextAsset>("Configuration").text) as Dictionary<string, object>);
				}
				return configuration;
			}
		}

		/// <summary>
		/// The ios entry on iOS, the android entry elsewhere.
		/// </summary>
		public static PlatformConfiguration PlatformConfiguration
		{
			get
			{
				// Every platform other than IPhonePlayer, the editor included, gets the android
				// entry.
				return Application.platform == RuntimePlatform.IPhonePlayer ? CurrentConfiguration.ios : CurrentConfiguration.android;
			}
		}
	}

	public class PlatformConfiguration : SerializableClass
	{
		public string supersonicId;
		public string unityAdsID;
	}
}

namespace ObreDor.Configurator.Fields
{
	public class Configuration : SerializableClass
	{
		public string oneSignalId;
		public string googleConsoleID;
		public PlatformConfiguration android;
		public PlatformConfiguration ios;
	}
}
