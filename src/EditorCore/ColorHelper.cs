/*
 * Converts editor colors between RGB and HSV, applies a 2.2 power gamma curve in either direction,
 * and round-trips colors through hex strings. The methods are static and stateless, and each
 * conversion carries alpha through.
 */
using System;
using System.Linq;

namespace Editor.EditorCore
{
	public static class ColorHelper
	{
		public static FVector4 convertRGBtoHSV(FColor rgbColor)
		{
			// HSV is packed as x hue in degrees, y saturation, z value and w alpha.
			FVector4 hsvColor = new FVector4(0, 0, 0, rgbColor.a);
			float cmax = Math.Max(Math.Max(rgbColor.r, rgbColor.g), rgbColor.b);
			float cmin = Math.Min(Math.Min(rgbColor.r, rgbColor.g), rgbColor.b);
			float d = (cmax - cmin);
			float h = 0;

			if(d != 0)
			{
				if(cmax == rgbColor.r)
				{
					// A C# float remainder keeps the sign, so for r=1, g=0, b=0.5 this gives -0.5,
					// which is -30 degrees and becomes 330 below.
					h = ((rgbColor.g - rgbColor.b) / d) % 6;
				}
				else if(cmax == rgbColor.g)
				{
					h = ((rgbColor.b - rgbColor.r) / d) + 2;
				}
				else if(cmax == rgbColor.b)
				{
					h = ((rgbColor.r - rgbColor.g) / d) + 4;
				}
			}

			hsvColor.x = h * 60;

			if(hsvColor.x < 0)
			{
				hsvColor.x = hsvColor.x + 360;
			}

			hsvColor.z = cmax;

			// For gray input d is zero, so saturation is set directly instead of dividing.
			if(d == 0)
			{
				hsvColor.y = 0;
			}
			else
			{
				hsvColor.y = d / hsvColor.z;
			}

			return hsvColor;
		}

		public static FColor convertHSVtoRGB(FVector4 hsvColor)
		{
			float c = hsvColor.y * hsvColor.z;
			// Hue falls into six 60-degree sectors; 90 degrees gives h=1.5, so red gets x and
			// green gets c.
			float h = hsvColor.x / 60.0f;
			float x = c * (1 - Math.Abs((h % 2) - 1));

			float r1 = 0.0f;
			float g1 = 0.0f;
			float b1 = 0.0f;

			// A hue of 360 or more, or below zero, lands here and leaves every channel at m.
			if(h >= 6 || h < 0)
			{
				r1 = 0;
				g1 = 0;
				b1 = 0;
			}
			else if(h >= 5)
			{
				r1 = c;
				g1 = 0;
				b1 = x;
			}
			else if(h >= 4)
			{
				r1 = x;
				g1 = 0;
				b1 = c;
			}
			else if(h >= 3)
			{
				r1 = 0;
				g1 = x;
				b1 = c;
			}
			else if(h >= 2)
			{
				r1 = 0;
				g1 = c;
				b1 = x;
			}
			else if(h >= 1)
			{
				r1 = x;
				g1 = c;
				b1 = 0;
			}
			else if(h >= 0)
			{
				r1 = c;
				g1 = x;
				b1 = 0;
			}

			// m raises all channels so that the largest one equals value.
			float m = hsvColor.z - c;
			FColor rgbColor = new FColor(r1 + m, g1 + m, b1 + m, hsvColor.w);
			return rgbColor;
		}

		public static FColor gammaDecode(FColor color)
		{
			float newR = (float)Math.Pow(color.r, 2.2);
			float newG = (float)Math.Pow(color.g, 2.2);
			float newB = (float)Math.Pow(color.b, 2.2);
			float newA = color.a;

			return new FColor(newR, newG, newB, newA);
		}
		public static FColor gammaEncode(FColor color)
		{
			// An exponent of 0.45 roughly inverts the 2.2 decode.
			float newR = (float)Math.Pow(color.r, 0.45);
			float newG = (float)Math.Pow(color.g, 0.45);
			float newB = (float)Math.Pow(color.b, 0.45);
			float newA = color.a;

			return new FColor(newR, newG, newB, newA);
		}

		//RGB to Hex string
		public static string convertRGBtoHexString(FColor rgbColor)
		{
			// Channels are truncated, so 0.5 becomes 127, and the output order is alpha, red,
			// green, blue.
			int intA = (int)(rgbColor.a * 255);
			int intR = (int)(rgbColor.r * 255);
			int intG = (int)(rgbColor.g * 255);
			int intB = (int)(rgbColor.b * 255);
			return String.Format("{0:X2}{1:X2}{2:X2}{3:X2}", intA, intR, intG, intB);
		}

		//Hex string to RGB
		public static FColor convertHexStringtoRGB(string hexString)
		{
			// uint.Parse throws on non-hex text, and six digits parse with a zero alpha byte.
			uint hexInt = uint.Parse(hexString, System.Globalization.NumberStyles.HexNumber);
			float newA = ((float)((hexInt & 0xFF000000) >> 24)) / 255;
			float newR = ((float)((hexInt & 0x00FF0000) >> 16)) / 255;
			float newG = ((float)((hexInt & 0x0000FF00) >> 8)) / 255;
			float newB = ((float)(hexInt & 0x000000FF)) / 255;
			return new FColor(newR, newG, newB, newA);
		}
	}
}
