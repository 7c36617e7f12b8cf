using FFMpegSharp;
using FFMpegSharp.Enums;
using FFMpegSharp.FFMPEG;
using FFMpegSharp.FFMPEG.Exceptions;
using MetroFramework.Forms;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace VideoConverter
{
    /// <summary>
    /// Główny formularz programu
    /// </summary>
    partial class ConverterForm : MetroForm
    {
        /// <summary>
        /// Stan eksportu pojedynczego pliku
        /// </summary>
        private sealed class ConversionState2
        {
            public bool success;
            public FFMpeg encoder;
            public ConverterForm Form;
        }

        /// <summary>
        /// Pasek postępu powiązany z eksportem pliku
        /// </summary>
        private sealed class EncoderContext
        {
            public MetroFramework.Controls.MetroProgressBar progress;
            public ConversionState2 State;

            /// <summary>
            /// Usuwa pasek postępu i ustawia status pliku na liście
            /// </summary>
            internal void UpdateStatusItems()
            {
                // The bar is taken out of the list's controls before disposal so the list no
                // longer lays out or paints a disposed control.
                State.Form.FileListView.Controls.Remove(progress);

                foreach (ListViewItem l in State.Form.FileListView.Items)
                {
                    // The match is by reference on Tag, so only the item whose Tag is the very
                    // object assigned to this encoder's Tag is updated; items with a null Tag are
                    // skipped even when the encoder's Tag is also null.
                    if (l.Tag != null && l.Tag == State.encoder.Tag)
                    {
                        // Column 1 holds the status text; success picks the "complete" string and
                        // failure the alternative one, both looked up through ett so the text
                        // follows the current language.
                        l.SubItems[1].Text = State.success ? State.Form.ett("Szablony_complete") : State.Form.ett("Szablony_complete2");
                        // Only the first matching item is updated, so two list items sharing one
                        // Tag object would leave the second unchanged.
                        break;
                    }
                }

                // Hiding before Dispose keeps the bar from flashing in its last state while the
                // item text changes.
                progress.Visible = false;
                progress.Dispose();
            }
        }

        #region LogData
        /// <summary>
        /// Ustawia pasek postępu
        /// </summary>
        private sealed class ProgressSetter
        {
            public MetroFramework.Controls.MetroProgressBar progress;
            public ProgressInfo Metrics;

            /// <summary>
            /// Zmienia informację o postępie konwersji w przypadku wykrycia ukończenia 100%
            /// </summary>
            internal void SetProgressComplete()
            {
                // Forced to 100 on completion because the last reported percentage, once
                // truncated, may stop short of the full bar.
                progress.Value = 100;
            }

            /// <summary>
            /// Zmienia informację o postępie konwersji w przypadku wykrycia ukończenia
            /// </summary>
            internal void SyncProgress()
            {
                // The cast truncates toward zero, so 99.7 shows as 99; a percentage outside the
                // bar's Minimum and Maximum makes setting Value throw.
                progress.Value = (int)Metrics.percentage;
            }
        }

        /// <summary>
        /// Postęp konwersji w procentach
        /// </summary>
        private sealed class ProgressInfo
        {
            public double percentage;
        }

        /// <summary>
        /// Aktualizuje pasek postępu podczas konwersji
        /// </summary>
        private sealed class EncodeSession
        {
            public MetroFramework.Controls.MetroProgressBar progress;
            public ProgressInfo Metrics;

            /// <summary>
            /// Zmienia informację o postępie konwersji
            /// </summary>
            internal void UpdateProgress()
            {
                // Same truncation as SyncProgress: 42.9 percent becomes 42, and values beyond the
                // bar's range throw when assigned.
                progress.Value = (int)Metrics.percentage;
            }
        }
        #endregion

        /// <summary>
        /// Okno potwierdzenia eksportu
        /// </summary>
        private sealed class ConfirmDialog
        {
            /// <summary>
            /// Stays at its default value until ShowConfirm has run, so read it only after the
            /// dialog has closed.
            /// </summary>
            public DialogResult msg;
            public ConverterForm Owner;

            /// <summary>
            /// Pyta użytkownika o potwierdzenie
            /// </summary>
            internal void ShowConfirm()
            {
                // Both title lines are joined with Environment.NewLine into one message; OK is the
                // default button, so pressing Enter confirms the export.
                msg = MessageBox.Show(Owner, Owner.ett("Szablony_title") + Environment.NewLine + Owner.ett("Szablony_subtitle"), Owner.ett("Szablony_header"), MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            }
        }

        #region ThreadMethos
        /// <summary>
        /// Konwersja pliku wideo
        /// </summary>
        private sealed class ConversionJob
        {
            public FFMpeg encoder;
            public VideoInfo input;
            public FileInfo output;
            public ConverterForm Form;

            /// <summary>
            /// Konwertuje pliki wideo do formatu MP4
            /// </summary>
            internal void ConvertToMp4()
            {
                try
                {
                    // Speed, size, audio quality and the copy-audio flag are read from the form
                    // when the job starts, so changing them mid-run affects only later jobs.
                    encoder.ToMp4(input, output, Form.conversionSpeed, Form.videoSize, Form.audioQuality, Form.copyAudioStream);
                }
                catch (FFMpegSharp.FFMPEG.Exceptions.FFMpegException)
                {
                    // Every FFMpegException, of any type, marks the item as failed.
                    Form.HandleEncoderEvents(encoder, false);
                }
            }

            /// <summary>
            /// Wyciąga audio z plików wideo
            /// </summary>
            internal void ExtractAudio()
            {
                try
                {
                    // Takes no quality or speed settings from the form, so the extraction ignores
                    // the user's encoding options.
                    encoder.ExtractAudio(input, output);
                }
                catch (FFMpegSharp.FFMPEG.Exceptions.FFMpegException)
                {
                    Form.HandleEncoderEvents(encoder, false);
                }
            }

            /// <summary>
            /// Konwertuje pliki do formatu Theora (OGV)
            /// </summary>
            internal void ConvertToOgv()
            {
                try
                {
                    encoder.ToOgv(input, output, Form.videoSize, Form.audioQuality, Form.copyAudioStream);
                }
                catch (FFMpegSharp.FFMPEG.Exceptions.FFMpegException)
                {
                    Form.HandleEncoderEvents(encoder, false);
                }
            }

            /// <summary>
            /// Konwertuje pliki wideo do formatu TS
            /// </summary>
            internal void ConvertToTs()
            {
                try
                {
                    // TS output takes none of the form's settings.
                    encoder.ToTs(input, output);
                }
                catch (FFMpegSharp.FFMPEG.Exceptions.FFMpegException)
                {
                    Form.HandleEncoderEvents(encoder, false);
                }
            }

            /// <summary>
            /// Konwertuje pliki wideo do formatu WEBM
            /// </summary>
            internal void ConvertToWebM()
            {
                try
                {
                    // WebM uses size and audio quality but neither the speed preset nor the
                    // copy-audio flag.
                    encoder.ToWebM(input, output, Form.videoSize, Form.audioQuality);
                }
                catch (FFMpegSharp.FFMPEG.Exceptions.FFMpegException)
                {
                    Form.HandleEncoderEvents(encoder, false);
                }
            }

            /// <summary>
            /// Konwertuje pliki wideo do formatu GIF
            /// </summary>
            internal void ConvertToGif()
            {
                try
                {
                    // GIF passes the copy-audio flag through even though the output format is GIF.
                    encoder.ToGIF(input, output, Form.conversionSpeed, Form.copyAudioStream);
                }
                catch (FFMpegSharp.FFMPEG.Exceptions.FFMpegException)
                {
                    Form.HandleEncoderEvents(encoder, false);
                }
            }
        }

        /// <summary>
        /// Konwersja do podanego formatu wideo
        /// </summary>
        private sealed class FormatJob
        {
            public VideoType _format;
            public ConversionJob Context;

            /// <summary>
            /// Konwertuje formaty ogólne (wideo)
            /// </summary>
            internal void ConvertVideo()
            {
                try
                {
                    // Same catch rule as ConversionJob: any FFMpegException sets the failure status.
                    Context.encoder.ConvertVideo(Context.input, Context.output, _format, Context.Form.conversionSpeed, Context.Form.videoSize, Context.Form.audioQuality, Context.Form.copyAudioStream);
                }
                catch (FFMpegSharp.FFMPEG.Exceptions.FFMpegException)
                {
                    Context.Form.HandleEncoderEvents(Context.encoder, false);
                }
            }
        }

        /// <summary>
        /// Konwersja do podanego formatu audio
        /// </summary>
        private sealed class AudioConverter
        {
            public VideoType _format;
            public ConversionJob Context;

            /// <summary>
            /// Konwertuje formaty ogólne (audio)
            /// </summary>
            internal void ConvertAudio()
            {
                try
                {
                    // No video size is passed because only the audio is encoded.
                    Context.encoder.ConvertAudio(Context.input, Context.output, _format, Context.Form.conversionSpeed, Context.Form.audioQuality, Context.Form.copyAudioStream);
                }
                catch (FFMpegSharp.FFMPEG.Exceptions.FFMpegException)
                {
                    Context.Form.HandleEncoderEvents(Context.encoder, false);
                }
            }
        }

        /// <summary>
        /// Cięcie pliku wideo
        /// </summary>
        private sealed class ConversionState
        {
            public FFMpeg encoder;
            public VideoInfo input;
            public FileInfo output;
            public TimeSpan start;
            public TimeSpan end;
            public ConverterForm Form;

            /// <summary>
            /// Tnie pliki wideo
            /// </summary>
            internal void CutVideo()
            {
                try
                {
                    // start and end are passed as given; the order of the two values is not
                    // checked here.
                    encoder.Cut(input, output, start, end, Form.conversionSpeed, Form.copyAudioStream);
                }
                catch (FFMpegSharp.FFMPEG.Exceptions.FFMpegException)
                {
                    Form.HandleEncoderEvents(encoder, false);
                }
            }
        }

        /// <summary>
        /// Podział pliku wideo
        /// </summary>
        private sealed class DirectoryConversionState
        {
            public FFMpeg encoder;
            public VideoInfo input;
            public DirectoryInfo output;
            public TimeSpan start;
            public ConverterForm Form;

            /// <summary>
            /// Dzieli wideo na kilka części
            /// </summary>
            internal void SplitVideo()
            {
                try
                {
                    // Output is a directory because splitting can write several part files.
                    encoder.Split(input, output, start, Form.conversionSpeed, Form.copyAudioStream);
                }
                catch (FFMpegSharp.FFMPEG.Exceptions.FFMpegException)
                {
                    Form.HandleEncoderEvents(encoder, false);
                }
            }
        }

        /// <summary>
        /// Pliki wideo do połączenia
        /// </summary>
        private sealed class ConversionJob2
        {
            public FFMpeg encoder;
            public List<VideoInfo> inputs;
            public ConverterForm Form;
        }

        /// <summary>
        /// Łączenie plików wideo
        /// </summary>
        private sealed class BatchConversion
        {
            public FileInfo output;
            public ConversionJob2 Context;

            /// <summary>
            /// Łączy pliki w jeden
            /// </summary>
            internal void JoinVideos()
            {
                try
                {
                    // The list is copied to an array at call time, so inputs added later are not
                    // part of this join.
                    Context.encoder.Join(output, Context.inputs.ToArray());
                }
                catch (FFMpegSharp.FFMPEG.Exceptions.FFMpegException)
                {
                    Context.Form.HandleEncoderEvents(Context.encoder, false);
                }
            }
        }

        /// <summary>
        /// Usuwanie dźwięku z pliku wideo
        /// </summary>
        private sealed class AudioMuter
        {
            public FFMpeg encoder;
            public VideoInfo input;
            public FileInfo output;
            public ConverterForm Form;

            /// <summary>
            /// Usuwa dźwięk z plików wideo
            /// </summary>
            internal void MuteVideo()
            {
                try
                {
                    // Takes no form settings; the result depends only on the input and output.
                    encoder.Mute(input, output);
                }
                catch (FFMpegSharp.FFMPEG.Exceptions.FFMpegException)
                {
                    Form.HandleEncoderEvents(encoder, false);
                }
            }
        }

        /// <summary>
        /// Zamiana ścieżki dźwięku w pliku wideo
        /// </summary>
        private sealed class AudioMixJob
        {
            public FFMpeg encoder;
            public VideoInfo input;
            public FileInfo audioFile;
            public FileInfo output;
            public ConverterForm Form;

            /// <summary>
            /// Zamienia ścieżkę audio na inną
            /// </summary>
            internal void ReplaceAudioTrack()
            {
                try
                {
                    // The final false is passed as a fixed argument, so this operation never
                    // enables that library option.
                    encoder.ReplaceAudio(input, audioFile, output, false);
                }
                catch (FFMpegSharp.FFMPEG.Exceptions.FFMpegException)
                {
                    Form.HandleEncoderEvents(encoder, false);
                }
            }
        }
        #endregion

        /// <summary>
        /// Filtr obsługiwanych plików
        /// </summary>
        [Serializable]
        private sealed class VideoFileFilter
        {
            /// <summary>
            /// Single shared instance so the filter method can be used as a delegate without
            /// creating new objects.
            /// </summary>
            public static readonly VideoFileFilter Instance = new VideoFileFilter();
            public static Func<FileInfo, bool> Filter;

            /// <summary>
            /// Sprawdza, czy rozszerzenie pliku jest obsługiwane
            /// </summary>
            /// <param name="s">Informacje o pliku</param>
            /// <returns></returns>
            internal bool IsSupportedFile(FileInfo s)
            {
                // Extension includes the leading dot and is lower-cased, so entries in
                // DirectoryFilter must be stored lower-case with the dot; a file without an
                // extension gives an empty string.
                return DirectoryFilter.Contains(s.Extension.ToString().ToLower());
            }
        }
    }
}
