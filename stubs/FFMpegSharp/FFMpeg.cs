// Stand-in for FFMpegSharp's FFMpeg class (the library is not served on NuGet). Each method runs
// ffmpeg through FFMpegCore on the calling thread, reports progress from 0 to 100, and raises
// OnFinished once on success; a failure or a stop throws FFMpegException of type Conversion and
// raises nothing. The output is written in the method's own container, whatever its name ends with.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using FFMpegCore;
using FFMpegSharp.Enums;
using FFMpegSharp.FFMPEG.Enums;
using FFMpegSharp.FFMPEG.Exceptions;

namespace FFMpegSharp.FFMPEG
{
    /// <summary>
    /// Each public conversion picks a row of Containers, either by its own type or through
    /// ContainerOf from the input's extension, and Options and AudioOptions turn that row into one
    /// custom argument string that Execute hands to ffmpeg. Split is the one that calls Execute
    /// once per part, giving each part an equal share of the 0 to 100 progress range, so 3 parts
    /// report 0-33.3, 33.3-66.7 and 66.7-100. Output is reset at the start of each run, so during
    /// Split it names the part being written. The cancellation source is created once per instance
    /// and never reset, so once Stop has run, every later conversion on the same instance also ends
    /// in FFMpegException.
    /// </summary>
    public class FFMpeg : IDisposable
    {
        /// <summary>
        /// Muxer, video encoder and audio encoder of each container; an empty encoder leaves that
        /// kind of stream out.
        /// </summary>
        private static readonly Dictionary<VideoType, string[]> Containers = new Dictionary<VideoType, string[]>
        {
            { VideoType.Mp4, new[] { "mp4", "libx264", "aac" } },
            { VideoType.Ogv, new[] { "ogg", "libtheora", "libvorbis" } },
            { VideoType.Ts, new[] { "mpegts", "libx264", "aac" } },
            { VideoType.WebM, new[] { "webm", "libvpx", "libvorbis" } },
            { VideoType.Gif, new[] { "gif", "gif", "" } },
            { VideoType.Mkv, new[] { "matroska", "libx264", "aac" } },
            { VideoType.Avi, new[] { "avi", "mpeg4", "libmp3lame" } },
            { VideoType.Mov, new[] { "mov", "libx264", "aac" } },
            { VideoType.Flv, new[] { "flv", "flv", "libmp3lame" } },
            { VideoType.Wmv, new[] { "asf", "wmv2", "wmav2" } },
            { VideoType.Mpg, new[] { "mpeg", "mpeg1video", "mp2" } },
            { VideoType.Mp3, new[] { "mp3", "", "libmp3lame" } },
            { VideoType.Wav, new[] { "wav", "", "pcm_s16le" } },
            { VideoType.Aac, new[] { "adts", "", "aac" } },
            { VideoType.Ogg, new[] { "ogg", "", "libvorbis" } },
            { VideoType.Flac, new[] { "flac", "", "flac" } },
            { VideoType.Wma, new[] { "asf", "", "wmav2" } },
            { VideoType.ThreeG2, new[] { "3g2", "libx264", "aac" } },
            { VideoType.ThreeGp, new[] { "3gp", "libx264", "aac" } },
            { VideoType.M4a, new[] { "ipod", "", "aac" } }
        };

        private static readonly int[] Heights = { 360, 480, 720, 1080 };

        private static readonly int[] Bitrates = { 64, 128, 192, 384 };

        private readonly CancellationTokenSource cancel = new CancellationTokenSource();

        public event ConversionHandler OnProgress;

        public event FinishedHandler OnFinished;

        public object Tag { get; set; }

        /// <summary>
        /// The file that the running conversion writes.
        /// </summary>
        public FileInfo Output { get; private set; }

        public void ToMp4(VideoInfo input, FileInfo output, Speed speed, VideoSize size, AudioQuality quality, bool copyAudio)
        {
            ConvertVideo(input, output, VideoType.Mp4, speed, size, quality, copyAudio);
        }

        public void ToOgv(VideoInfo input, FileInfo output, VideoSize size, AudioQuality quality, bool copyAudio)
        {
            ConvertVideo(input, output, VideoType.Ogv, Speed.Medium, size, quality, copyAudio);
        }

        public void ToWebM(VideoInfo input, FileInfo output, VideoSize size, AudioQuality quality)
        {
            ConvertVideo(input, output, VideoType.WebM, Speed.Medium, size, quality, false);
        }

        public void ToTs(VideoInfo input, FileInfo output)
        {
            ConvertVideo(input, output, VideoType.Ts, Speed.Medium, VideoSize.Original, AudioQuality.Normal, false);
        }

        public void ToGIF(VideoInfo input, FileInfo output, Speed speed, bool copyAudio)
        {
            ConvertVideo(input, output, VideoType.Gif, speed, VideoSize.Original, AudioQuality.Normal, copyAudio);
        }

        public void ExtractAudio(VideoInfo input, FileInfo output)
        {
            ConvertVideo(input, output, VideoType.Mp3, Speed.Medium, VideoSize.Original, AudioQuality.Normal, false);
        }

        public void ConvertAudio(VideoInfo input, FileInfo output, VideoType type, Speed speed, AudioQuality quality, bool copyAudio)
        {
            ConvertVideo(input, output, type, speed, VideoSize.Original, quality, copyAudio);
        }

        public void ConvertVideo(VideoInfo input, FileInfo output, VideoType type, Speed speed, VideoSize size, AudioQuality quality, bool copyAudio)
        {
            Execute(From(input), output, Options(Containers[type], speed, size, quality, copyAudio), input.Duration, 0, 100);
            Finish();
        }

        public void Cut(VideoInfo input, FileInfo output, TimeSpan start, TimeSpan end, Speed speed, bool copyAudio)
        {
            string options = "-ss " + Seconds(start) + " -to " + Seconds(end) + " " + Options(ContainerOf(input), speed, VideoSize.Original, AudioQuality.Normal, copyAudio);
            Execute(From(input), output, options, end - start, 0, 100);
            Finish();
        }

        /// <summary>
        /// Writes the parts as name (1), name (2), ... with the input's extension into the folder.
        /// </summary>
        public void Split(VideoInfo input, DirectoryInfo output, TimeSpan partLength, Speed speed, bool copyAudio)
        {
            Directory.CreateDirectory(PathOf(output.FullName));
            string options = Options(ContainerOf(input), speed, VideoSize.Original, AudioQuality.Normal, copyAudio);
            int parts = Math.Max(1, (int)Math.Ceiling(input.Duration.Ticks / (double)partLength.Ticks));
            for (int part = 0; part < parts; part++)
            {
                TimeSpan start = TimeSpan.FromTicks(partLength.Ticks * part);
                FileInfo file = new FileInfo(Path.Combine(output.FullName, Path.GetFileNameWithoutExtension(input.Name) + " (" + (part + 1) + ")" + input.Extension));
                Execute(From(input), file, "-ss " + Seconds(start) + " -t " + Seconds(partLength) + " " + options, partLength, 100.0 * part / parts, 100.0 / parts);
            }
            Finish();
        }

        /// <summary>
        /// The inputs one after another, in the first input's container and at its picture size.
        /// </summary>
        public void Join(FileInfo output, params VideoInfo[] inputs)
        {
            FFMpegArguments arguments = From(inputs[0]);
            for (int i = 1; i < inputs.Length; i++)
                arguments.AddFileInput(PathOf(inputs[i].FullName));

            bool video = inputs.All(i => i.Analysis.PrimaryVideoStream != null);
            bool audio = inputs.All(i => i.Analysis.PrimaryAudioStream != null);
            StringBuilder filter = new StringBuilder();
            StringBuilder streams = new StringBuilder();
            for (int i = 0; i < inputs.Length; i++)
            {
                if (video)
                {
                    filter.AppendFormat("[{0}:v]scale={1}:{2},setsar=1[v{0}];", i, inputs[0].Analysis.PrimaryVideoStream.Width, inputs[0].Analysis.PrimaryVideoStream.Height);
                    streams.AppendFormat("[v{0}]", i);
                }
                if (audio)
                    streams.AppendFormat("[{0}:a]", i);
            }
            filter.Append(streams).AppendFormat("concat=n={0}:v={1}:a={2}", inputs.Length, video ? 1 : 0, audio ? 1 : 0);
            filter.Append(video ? "[v]" : "").Append(audio ? "[a]" : "");

            string options = "-filter_complex \"" + filter + "\"" + (video ? " -map \"[v]\"" : "") + (audio ? " -map \"[a]\"" : "") + " " + Options(ContainerOf(inputs[0]), Speed.Medium, VideoSize.Original, AudioQuality.Normal, false);
            Execute(arguments, output, options, TimeSpan.FromTicks(inputs.Sum(i => i.Duration.Ticks)), 0, 100);
            Finish();
        }

        public void Mute(VideoInfo input, FileInfo output)
        {
            Execute(From(input), output, "-f " + ContainerOf(input)[0] + " -c:v copy -an", input.Duration, 0, 100);
            Finish();
        }

        /// <summary>
        /// The input's video, copied, with the other file's audio; stopAtShortest ends the output
        /// with the shorter of the two.
        /// </summary>
        public void ReplaceAudio(VideoInfo input, FileInfo audio, FileInfo output, bool stopAtShortest)
        {
            string[] container = ContainerOf(input);
            string options = "-f " + container[0] + " -map 0:v -map 1:a -c:v copy " + AudioOptions(container[2], AudioQuality.Normal, false) + (stopAtShortest ? " -shortest" : "");
            Execute(From(input).AddFileInput(PathOf(audio.FullName)), output, options, input.Duration, 0, 100);
            Finish();
        }

        /// <summary>
        /// Stops the running ffmpeg; the conversion then ends with FFMpegException.
        /// </summary>
        public void Stop()
        {
            try
            {
                cancel.Cancel();
            }
            catch (AggregateException)
            {
                // ffmpeg ended a moment earlier, so FFMpegCore's "q" found no input to write to.
            }
        }

        public void Kill()
        {
            Stop();
        }

        public void Dispose()
        {
            cancel.Dispose();
        }

        /// <summary>
        /// The program builds paths with backslashes, which Mono maps for its own file access
        /// (MONO_IOMAP) but ffmpeg does not.
        /// </summary>
        internal static string PathOf(string path)
        {
            return Path.DirectorySeparatorChar == '/' ? path.Replace('\\', '/') : path;
        }

        private static FFMpegArguments From(VideoInfo input)
        {
            return FFMpegArguments.FromFileInput(PathOf(input.FullName));
        }

        /// <summary>
        /// The container that the input's extension names, or else the one ffprobe reads, with
        /// ffmpeg's own encoders for it.
        /// </summary>
        private static string[] ContainerOf(VideoInfo input)
        {
            VideoType type;
            if (Enum.TryParse(input.Extension.TrimStart('.'), true, out type) && Enum.IsDefined(typeof(VideoType), type))
                return Containers[type];
            return new[] { input.Analysis.Format.FormatName.Split(',')[0], null, null };
        }

        private static string Options(string[] container, Speed speed, VideoSize size, AudioQuality quality, bool copyAudio)
        {
            StringBuilder options = new StringBuilder("-f " + container[0]);
            string video = container[1];
            if (video == "")
                options.Append(" -vn");
            else if (video != null)
            {
                options.Append(" -c:v " + video);
                if (video == "libx264")
                    options.Append(" -preset " + speed.ToString().ToLowerInvariant() + " -pix_fmt yuv420p");
                if (size != VideoSize.Original)
                    options.Append(" -vf scale=-2:" + Heights[(int)size]);
            }
            return options.Append(" ").Append(AudioOptions(container[2], quality, copyAudio)).ToString();
        }

        private static string AudioOptions(string audio, AudioQuality quality, bool copyAudio)
        {
            if (audio == "")
                return "-an";
            if (copyAudio)
                return "-c:a copy";
            if (audio == null)
                return "";
            // MP3 goes no higher than 320 kbit/s, and Vorbis no higher than 240 kbit/s on one channel.
            int bitrate = Math.Min(Bitrates[(int)quality], audio == "libmp3lame" ? 320 : audio == "libvorbis" ? 240 : int.MaxValue);
            return "-c:a " + audio + " -ar 44100 -b:a " + bitrate + "k";
        }

        private static string Seconds(TimeSpan time)
        {
            return time.TotalSeconds.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// One ffmpeg run; its progress counts as share of the whole, after done percent.
        /// </summary>
        private void Execute(FFMpegArguments arguments, FileInfo output, string options, TimeSpan duration, double done, double share)
        {
            Output = output;
            try
            {
                arguments.OutputToFile(PathOf(output.FullName), true, o => o.WithCustomArgument(options))
                    .NotifyOnPercentageProgress(percentage => Report(done + share * percentage / 100), duration)
                    .CancellableThrough(cancel.Token, TimeSpan.Zero)
                    .ProcessSynchronously();
            }
            catch (Exception e)
            {
                throw new FFMpegException(FFMpegExceptionType.Conversion, e.Message);
            }
            if (cancel.IsCancellationRequested)
                throw new FFMpegException(FFMpegExceptionType.Conversion, "The conversion was stopped.");
        }

        private void Finish()
        {
            Report(100);
            if (OnFinished != null)
                OnFinished(this, true);
        }

        private void Report(double percentage)
        {
            if (OnProgress != null)
                OnProgress(this, Math.Max(0, Math.Min(100, percentage)));
        }
    }
}
