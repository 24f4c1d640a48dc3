/*
 * Reads image metadata through WPF imaging decoders and shows it in message boxes, and writes
 * query/value pairs into a PNG's first frame in place, reporting each step in message boxes.
 */
using System;
using System.IO;

using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Windows.Forms;

namespace calvabex.net35
{
    /// <summary>
    /// axImageMetaDataHelper
    /// </summary>
    class axImageMetaDataHelper
    {
        /// <summary>
        /// The file is opened for reading only, shared with other programs. Only the first frame's
        /// metadata is shown.
        /// </summary>
        public static void ShowMetaData(string fn_)
        {
            // to operate with images
            using (Stream imageStreamSource = File.Open(fn_, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                // BitmapDecoder.Create chooses the decoder from the stream content, so any format
                // WPF can decode is accepted.
                BitmapDecoder decoder = BitmapDecoder.Create(imageStreamSource,
                    BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.None);
                PrintMetadata(decoder.Frames[0].Metadata, string.Empty);
            }
        }

        /// <summary>
        /// Recursive: each call builds its own text and shows its own message box, so every nested
        /// metadata block appears in a separate box after its parent's entries are gathered.
        /// </summary>
        private static void PrintMetadata(ImageMetadata metadata, string fullQuery)
        {
            string s = "";

            BitmapMetadata bitmapMetadata = metadata as BitmapMetadata;
            if (bitmapMetadata != null)
            {
                foreach (string query in bitmapMetadata)
                {
                    // The parent path prefixes the child query, e.g. "/app1" plus "/ifd" gives
                    // "/app1/ifd".
                    string innerQuery = fullQuery + query;
                    object value = bitmapMetadata.GetQuery(query);
                    s += string.Format("{0}, {1}, {2}", innerQuery, query, value) + "\n";

                    BitmapMetadata innerMetadata = value as BitmapMetadata;
                    if (innerMetadata != null)
                    {
                        s += "\n\n--- more ---\n\n";
                        PrintMetadata(innerMetadata, innerQuery);
                    }
                }
            }

            // Runs even when metadata is not BitmapMetadata, then showing an empty box.
            MessageBox.Show(s);
        }


        /// <summary>
        /// SetMetaData
        /// </summary>
        public static bool SetMetaData(
            string fn_,
            string[] aData_)
        {
            // aData_ alternates query paths and values: even indexes are queries, odd ones their
            // values.
            bool result = false;
            Stream stream = null;
            try
            {
                // Read/write access is needed because the in-place writer saves back into this
                // same stream.
                stream = new FileStream(fn_, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
                var pngDecoder = new PngBitmapDecoder(stream, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.OnDemand);
                BitmapFrame firstFrame = pngDecoder.Frames[0];

                // An in-place writer can only store data that fits the space already reserved in
                // the file; TrySave returns false when it does not fit.
                InPlaceBitmapMetadataWriter inPlaceBitmapMetadataWriter = firstFrame.CreateInPlaceBitmapMetadataWriter();
                // The pairs are set first, then TrySave writes them; its outcome is the result.
                {
                    MessageBox.Show(fn_ + ": " + aData_.Length);
                    {
                        for (int i = 0; i < aData_.Length; i += 2)
                        {
                            // A trailing query with no value is skipped: for length 5, i runs 0,
                            // 2, 4 and at 4 the test 5 < 5 fails.
                            if (i + 1 < aData_.Length)
                            {
                                inPlaceBitmapMetadataWriter.SetQuery(
                                    aData_[i],
                                    aData_[i + 1]);

                                MessageBox.Show(
                                    fn_ +
                                    ",set: [" + aData_[i] + "] = [" + aData_[i + 1] + "]");
                                // Reads the value back from the writer, confirming it was set
                                // before anything is saved.
                                MessageBox.Show(fn_ +
                                    ",get: " +
                                    inPlaceBitmapMetadataWriter.GetQuery(aData_[i]).ToString()
                                    );
                            }
                        }
                    }
                }

                result = inPlaceBitmapMetadataWriter.TrySave();
            }
            catch (Exception ex)
            {
                result = false;
                MessageBox.Show("ex: " + ex.ToString());
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }
            return result;
        }
    }
}
