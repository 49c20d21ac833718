/*
 * Each test builds a value, runs it through a converter and compares the result with a fixed
 * literal, or converts it back and expects the starting value. The text converters are checked in
 * both directions, and the struct converters are also checked on CreateInstance.
 */
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using Editor.EditorCore;
using Editor.Plugins.NodeEditor.Nodes;
using Xunit;

namespace Editor.Tests
{
    // The rules the colour dialog and the property grid rest on: colour models and hex text,
    // and the "a , b" texts and rebuilding of the struct values the grid expands.
    public class ConvertersTests
    {
        [Fact]
        public void ColorHelper_ConvertsBetweenRgbHsvAndHex()
        {
            var orange = new FColor(0.5f, 0.25f, 0f, 1f);

            var hsv = ColorHelper.convertRGBtoHSV(orange);
            // The expected values follow the usual HSV rules: max 0.5 and min 0 give delta 0.5, so
            // saturation is 0.5 / 0.5 = 1 and value is 0.5; with red the largest channel, hue is
            // 60 * (0.25 - 0) / 0.5 = 30.
            Assert.Equal(new FVector4(30f, 1f, 0.5f, 1f), hsv);
            Assert.Equal(orange, ColorHelper.convertHSVtoRGB(hsv));

            // AARRGGBB, each channel truncated: 0.5 * 255 = 127.5 gives 7F.
            Assert.Equal("FF7F3F00", ColorHelper.convertRGBtoHexString(orange));
            // 7F is 127 and 3F is 63, since 0.25 * 255 = 63.75 is also truncated.
            Assert.Equal(Color.FromArgb(255, 127, 63, 0), ColorHelper.convertHexStringtoRGB("FF7F3F00").toRGBA());
            Assert.Equal(Color.FromArgb(128, 255, 128, 0), new FColor(Color.FromArgb(128, 255, 128, 0)).toRGBA());
        }

        [Fact]
        public void HexColorConverter_RoundTripsAarrggbbText()
        {
            var converter = new HexColorConverter();
            var color = Color.FromArgb(128, 255, 128, 0);

            // Alpha comes first: 128 is 80 in hex, then FF, 80, 00 for red, green and blue.
            Assert.Equal("80FF8000", converter.ConvertToString(color));
            Assert.Equal(color, converter.ConvertFromString("80FF8000"));
        }

        [Fact]
        public void PointFConverter_RoundTripsTextAndRebuildsFromFields()
        {
            var converter = new PointFConverter();

            // Components are joined by " , ", and a whole number such as -2 is written without a
            // decimal part.
            Assert.Equal("1.5 , -2", converter.ConvertToString(new PointF(1.5f, -2f)));
            Assert.Equal(new PointF(3f, 4.25f), converter.ConvertFromString("3 , 4.25"));

            // Supporting CreateInstance lets the grid rebuild the struct from its edited child
            // rows.
            Assert.True(converter.GetCreateInstanceSupported(null));
            var fields = new Hashtable { { "X", 5f }, { "Y", 6f } };
            Assert.Equal(new PointF(5f, 6f), converter.CreateInstance(null, fields));
        }

        [Fact]
        public void RangePointFConverter_RebuildsFromFields()
        {
            // What the grid does when one of the four rows of an expanded size is edited.
            var converter = TypeDescriptor.GetConverter(typeof(RangePointF));
            Assert.True(converter.GetCreateInstanceSupported(null));
            // The keys are the property names, and the test expects each value to land on the
            // property of that name.
            var fields = new Hashtable { { "Width", 1f }, { "Height", 2f }, { "ScaleStart", 3f }, { "ScaleEnd", 4f } };
            var range = (RangePointF)converter.CreateInstance(null, fields);
            Assert.Equal(new[] { 1f, 2f, 3f, 4f }, new[] { range.Width, range.Height, range.ScaleStart, range.ScaleEnd });
        }

        [Fact]
        public void Vector3Converter_RoundTripsTextAndRebuildsFromFields()
        {
            // Taken from the type, as the property grid does.
            var converter = TypeDescriptor.GetConverter(typeof(Vector3));

            Assert.Equal("1 , 2.5 , -3", converter.ConvertToString(new Vector3(1f, 2.5f, -3f)));
            Assert.Equal(new Vector3(1f, 2.5f, -3f), converter.ConvertFromString("1 , 2.5 , -3"));

            Assert.True(converter.GetCreateInstanceSupported(null));
            var fields = new Hashtable { { "X", 4f }, { "Y", 5f }, { "Z", 6f } };
            Assert.Equal(new Vector3(4f, 5f, 6f), converter.CreateInstance(null, fields));
        }
    }
}
