// Stand-in for the FFMpegSharp library (not served on NuGet): the enumerations, handlers and
// exception that the converter names. The conversions themselves are in FFMpeg.cs.
using System;

namespace FFMpegSharp.Enums
{
    /// <summary>
    /// Containers by their file extension; 17 and 18 stand for the two whose extension starts with
    /// a digit.
    /// </summary>
    public enum VideoType
    {
        Mp4,
        Ogv,
        Ts,
        WebM,
        Gif,
        Mkv,
        Avi,
        Mov,
        Flv,
        Wmv,
        Mpg,
        Mp3,
        Wav,
        Aac,
        Ogg,
        Flac,
        Wma,
        ThreeG2,
        ThreeGp,
        M4a
    }
}

namespace FFMpegSharp.FFMPEG.Enums
{
    /// <summary>
    /// The encoder presets, fastest first.
    /// </summary>
    public enum Speed
    {
        UltraFast,
        SuperFast,
        VeryFast,
        Faster,
        Fast,
        Medium,
        Slow,
        Slower,
        VerySlow
    }

    /// <summary>
    /// Output heights 360, 480, 720 and 1080; Original keeps the input's size.
    /// </summary>
    public enum VideoSize
    {
        Ld,
        Ed,
        Hd,
        FullHd,
        Original
    }

    /// <summary>
    /// Audio bitrates 64, 128, 192 and 384 kbit/s.
    /// </summary>
    public enum AudioQuality
    {
        Low,
        Normal,
        Hd,
        Ultra
    }
}

namespace FFMpegSharp.FFMPEG.Exceptions
{
    public enum FFMpegExceptionType
    {
        Conversion
    }

    public class FFMpegException : Exception
    {
        public FFMpegException(FFMpegExceptionType type, string message) : base(message)
        {
            Type = type;
        }

        public FFMpegExceptionType Type { get; private set; }
    }
}

namespace FFMpegSharp.FFMPEG
{
    public delegate void ConversionHandler(object sender, double percentage);

    public delegate void FinishedHandler(object sender, bool success);
}
