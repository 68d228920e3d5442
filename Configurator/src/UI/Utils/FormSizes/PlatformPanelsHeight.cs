/*
 * Describes a target platform by a localization key for its name and the height its panels take
 * from the screen. The four fixed instances make up the list that AllPlatforms returns.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Configurator.Properties;

namespace Configurator.UI.Utils.FormSizes
{
	[SuppressMessageAttribute("ReSharper", "MemberCanBePrivate.Global")]
	public class PlatformPanelsHeight
	{
		private static readonly PlatformPanelsHeight[] _instances =
		{
			new PlatformPanelsHeight("AndroidHdpi", 76),
			new PlatformPanelsHeight("AndroidMdpi", 50),
			new PlatformPanelsHeight("AndroidLdpi", 38),
			new PlatformPanelsHeight("WindowsMobileAll", 52)
		};
		private readonly string _name;
		private readonly double _panelsHeight;

		public static IEnumerable<PlatformPanelsHeight> AllPlatforms
		{
			get { return _instances; }
		}

		public string Name
		{
			// The stored name is a key into Program.Language, so this returns the localized text
			// rather than the key.
			get { return Program.Language[_name]; }
		}

		public double PanelsHeight
		{
			get { return _panelsHeight; }
		}

		public PlatformPanelsHeight(string name, double panelsHeight)
		{
			_name = name;
			_panelsHeight = panelsHeight;
		}

		public override string ToString()
		{
			// The localized template gets the localized name as its first argument and the panel
			// height as its second.
			return string.Format(Program.Language["PanelsHeightDescription"], Name, _panelsHeight);
		}
	}
}
