/*
 * Holds one weather reading built from text fields: the public constructor parses each string into
 * an int or DateTime, and the properties expose the results read-only. A field that fails to parse
 * keeps its default, 0 or DateTime.MinValue, rather than throwing. Wind degrees fall back to
 * GetWindDegrees on the direction text, and WindBeaufort is computed from the stored speed by
 * GetWindBeaufort on each read.
 */
using System;

namespace SelraTor.ScreenDesigner.ControlsStandard
{
	internal class WeatherData : NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.IWeatherInformation
	{
		/// <summary>
		/// Shared instance made by the parameterless constructor, so every number is 0, every time
		/// is DateTime.MinValue, the icon is empty and the direction keeps the field initializer's
		/// value.
		/// </summary>
		public static readonly WeatherData Empty = new WeatherData();

		private readonly string windDirection = Module.am<string>(1481208967u);

		private readonly int temperatureCurrent;

		private readonly int temperatureMinimum;

		private readonly int temperatureMaximum;

		private readonly int windSpeed;

		private readonly int windDegrees;

		private readonly int humidity;

		private readonly int pressure;

		private readonly int visibility;

		private readonly DateTime sunRise;

		private readonly DateTime sunSet;

		private readonly DateTime moonRise;

		private readonly DateTime moonSet;

		private string icon = string.Empty;

		internal WeatherData()
		{
		}

		public WeatherData(string temperatureCurrent, string temperatureMinimum, string temperatureMaximum, string windSpeed, string windDirection, string windDirectionDegrees, string humidity, string pressure, string visibility, string icon, string sunRise, string sunSet, string moonRise, string moonSet)
		{
			this.windDirection = Module.aq<string>(3884108243U);
			this.icon = string.Empty;
			// TryParse uses the current culture and sets the out field to 0 on failure, so text
			// such as "12.5", an empty string or null gives 0.
			int.TryParse(temperatureCurrent, out this.temperatureCurrent);
			int.TryParse(temperatureMinimum, out this.temperatureMinimum);
			int.TryParse(temperatureMaximum, out this.temperatureMaximum);
			int.TryParse(windSpeed, out this.windSpeed);
			this.windDirection = windDirection;
			// Parsed degrees take priority; only when that text is missing or not an integer is
			// the angle derived from the direction string, for example a null direction gives 225.
			if (!int.TryParse(windDirectionDegrees, out this.windDegrees))
			{
				this.windDegrees = WeatherData.GetWindDegrees(this.windDirection);
			}
			int.TryParse(humidity, out this.humidity);
			int.TryParse(pressure, out this.pressure);
			int.TryParse(visibility, out this.visibility);
			this.icon = icon;
			// Null or unparsable time text leaves the field at DateTime.MinValue.
			DateTime.TryParse(sunRise, out this.sunRise);
			DateTime.TryParse(sunSet, out this.sunSet);
			DateTime.TryParse(moonRise, out this.moonRise);
			DateTime.TryParse(moonSet, out this.moonSet);
		}

		public int TemperatureCurrent
		{
			get { return this.temperatureCurrent; }
		}

		public int TemperatureMinimum
		{
			get { return this.temperatureMinimum; }
		}

		public int TemperatureMaximum
		{
			get { return this.temperatureMaximum; }
		}

		public int WindSpeed
		{
			get { return this.windSpeed; }
		}

		public int WindDegrees
		{
			get { return this.windDegrees; }
		}

		public string WindDirection
		{
			get { return this.windDirection; }
		}

		public int WindBeaufort
		{
			get { return WeatherData.GetWindBeaufort(this.windSpeed); }
		}

		public int Humidity
		{
			get { return this.humidity; }
		}

		public int Pressure
		{
			get { return this.pressure; }
		}

		public int Visibility
		{
			get { return this.visibility; }
		}

		public DateTime SunRise
		{
			get { return this.sunRise; }
		}

		public DateTime SunSet
		{
			get { return this.sunSet; }
		}

		public DateTime MoonRise
		{
			get { return this.moonRise; }
		}

		public DateTime MoonSet
		{
			get { return this.moonSet; }
		}

		public string Icon
		{
			get
			{
				// Null or whitespace returns an empty string instead of null; other values are
				// lower-cased with the invariant culture, so the result does not vary by locale.
				return string.IsNullOrWhiteSpace(this.icon) ? string.Empty : this.icon.ToLowerInvariant();
			}
			internal set
			{
				this.icon = value;
			}
		}

		/// <summary>
		/// Maps direction text to an angle in 45-degree steps; the input is upper-cased with the
		/// invariant culture first, so the match ignores case.
		/// </summary>
		public static int GetWindDegrees(string windDirection)
		{
			int result;
			if (string.IsNullOrWhiteSpace(windDirection))
			{
				// Missing or blank text gives 225, the same angle as one of the matched strings,
				// while non-blank text that matches nothing gives 0.
				result = 225;
			}
			else
			{
				string text = windDirection.ToUpperInvariant();
				if (text == Module.ao<string>(3218838548U))
				{
					result = 0;
				}
				else if (text == Module.ap<string>(2859866584U) || text == Module.ao<string>(44853022U))
				{
					result = 45;
				}
				else if (text == Module.am<string>(383470473U))
				{
					result = 90;
				}
				else if (text == Module.ap<string>(4059432666U) || text == Module.ao<string>(3407798332U))
				{
					result = 135;
				}
				else if (text == Module.am<string>(1194994163U))
				{
					result = 180;
				}
				else if (text == Module.aq<string>(2971716565U))
				{
					result = 225;
				}
				else if (text == Module.ao<string>(3596758116U))
				{
					result = 270;
				}
				else if (text == Module.ap<string>(2795542578U))
				{
					result = 315;
				}
				else
				{
					result = 0;
				}
			}
			return result;
		}

		/// <summary>
		/// Maps a whole-number speed to a band from 0 to 12 by testing upper bounds in ascending
		/// order, and the first bound not exceeded wins: 20 is above 19 but within 28, giving 4,
		/// and anything above 117 gives 12.
		/// </summary>
		public static int GetWindBeaufort(int windSpeed)
		{
			// Zero and negative speeds, including the 0 left by a failed parse, give 0.
			if (windSpeed < 1)
			{
				return 0;
			}
			if (windSpeed <= 5)
			{
				return 1;
			}
			if (windSpeed <= 11)
			{
				return 2;
			}
			if (windSpeed <= 19)
			{
				return 3;
			}
			if (windSpeed <= 28)
			{
				return 4;
			}
			if (windSpeed <= 38)
			{
				return 5;
			}
			if (windSpeed <= 49)
			{
				return 6;
			}
			if (windSpeed <= 61)
			{
				return 7;
			}
			if (windSpeed <= 74)
			{
				return 8;
			}
			if (windSpeed <= 88)
			{
				return 9;
			}
			if (windSpeed <= 102)
			{
				return 10;
			}
			if (windSpeed <= 117)
			{
				return 11;
			}
			return 12;
		}
	}
}
