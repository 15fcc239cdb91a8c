// Stand-in for DevExpress.Utils.ImageCollection and its ImageCollectionStreamer: the streamer
// comes from the .resx as plain text "count;WxH" and gives that many blank placeholder images;
// images are looked up by index or by key without regard to case.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;

namespace DevExpress.Utils
{
    [TypeConverter(typeof(ImageCollectionStreamerConverter))]
    public partial class ImageCollectionStreamer
    {
        public int Count { get; private set; }
        public Size ImageSize { get; private set; }

        public ImageCollectionStreamer(int count, Size imageSize)
        {
            Count = count;
            ImageSize = imageSize;
        }

        /// <summary>Liest "Anzahl;BreitexHöhe", z. B. "6;16x16".</summary>
        public static ImageCollectionStreamer Parse(string text)
        {
            var teile = (text ?? "").Split(';');
            int anzahl = int.Parse(teile[0].Trim(), CultureInfo.InvariantCulture);
            var groesse = new Size(16, 16);
            if (teile.Length > 1)
            {
                var wh = teile[1].Trim().Split('x', 'X');
                groesse = new Size(int.Parse(wh[0], CultureInfo.InvariantCulture), int.Parse(wh[1], CultureInfo.InvariantCulture));
            }
            return new ImageCollectionStreamer(anzahl, groesse);
        }

        /// <summary>Leere Platzhalterbilder (heller Grund, dünner Rahmen).</summary>
        internal IEnumerable<Image> CreateImages()
        {
            for (int i = 0; i < Count; i++)
            {
                var bild = new Bitmap(ImageSize.Width, ImageSize.Height);
                using (var g = Graphics.FromImage(bild))
                {
                    g.Clear(Color.Transparent);
                    g.DrawRectangle(Pens.Gray, 0, 0, ImageSize.Width - 1, ImageSize.Height - 1);
                }
                yield return bild;
            }
        }
    }

    public partial class ImageCollectionStreamerConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var text = value as string;
            return text != null ? ImageCollectionStreamer.Parse(text) : base.ConvertFrom(context, culture, value);
        }
    }

    /// <summary>Die Bilder einer ImageCollection mit ihren Schlüsseln.</summary>
    public partial class Images
    {
        private readonly List<Image> _bilder = new List<Image>();
        private readonly List<string> _schluessel = new List<string>();

        public int Count { get { return _bilder.Count; } }

        public IList<string> Keys { get { return _schluessel.AsReadOnly(); } }

        public Image this[int index]
        {
            get { return index >= 0 && index < _bilder.Count ? _bilder[index] : null; }
        }

        /// <summary>Bild zum Schlüssel (Groß-/Kleinschreibung egal); null, wenn keins passt.</summary>
        public Image this[string key]
        {
            get
            {
                int i = _schluessel.FindIndex(k => string.Equals(k, key, StringComparison.OrdinalIgnoreCase));
                return i >= 0 ? _bilder[i] : null;
            }
        }

        public void Add(Image image, string key = "")
        {
            _bilder.Add(image);
            _schluessel.Add(key ?? "");
        }

        public void SetKeyName(int index, string key)
        {
            if (index < 0 || index >= _bilder.Count) throw new ArgumentOutOfRangeException(nameof(index));
            _schluessel[index] = key ?? "";
        }

        internal void Clear()
        {
            _bilder.Clear();
            _schluessel.Clear();
        }
    }

    public partial class ImageCollection : Component, ISupportInitialize
    {
        private ImageCollectionStreamer _stream;

        public ImageCollection()
        {
        }

        public ImageCollection(IContainer container)
        {
            container?.Add(this);
        }

        public Images Images { get; } = new Images();

        public ImageCollectionStreamer ImageStream
        {
            get { return _stream; }
            set
            {
                _stream = value;
                Images.Clear();
                if (value != null)
                {
                    // Setting a stream drops all images and keys and puts in blank placeholders of
                    // the stream's size, whereas the DevExpress stream carries the stored pictures
                    // and loads those.
                    foreach (var bild in value.CreateImages()) Images.Add(bild);
                }
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
