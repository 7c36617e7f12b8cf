// Stand-in for FFMpegSharp's VideoInfo (the library is not served on NuGet): a media file and what
// ffprobe, through FFMpegCore, reads of it.
using System;
using System.IO;
using FFMpegCore;

namespace FFMpegSharp
{
    public class VideoInfo
    {
        public VideoInfo(FileInfo file)
        {
            File = file;
            Analysis = FFProbe.Analyse(FFMPEG.FFMpeg.PathOf(file.FullName));
        }

        internal FileInfo File { get; private set; }

        internal IMediaAnalysis Analysis { get; private set; }

        public string Name { get { return File.Name; } }

        public string Extension { get { return File.Extension; } }

        public string FullName { get { return File.FullName; } }

        public TimeSpan Duration { get { return Analysis.Duration; } }
    }
}
