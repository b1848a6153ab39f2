/*
 * Moves data between streams, files and strings.
 */
using System.IO;
using System.Text;


namespace AppToolsV3.Helpers.Extensions
{
    public static class StreamExtensions
    {
        public static void WriteToFile(this Stream input, string filePath, bool overwrite = true)
        {
            // BruteForce: Create the directory if it is not there
            string directoryPath = Path.GetDirectoryName(filePath);
            // Check if directory exists
            if (!string.IsNullOrEmpty(directoryPath) && !Directory.Exists(directoryPath))
                // Create the directory if it does not exist
                Directory.CreateDirectory(directoryPath);

            // With overwrite false, an existing file raises IOException. Otherwise File.Create
            // truncates the file, and copying starts at the input's current position.
            if (overwrite == false && File.Exists(filePath))
                throw new IOException("File already exists");

            using (FileStream outputFileStream = File.Create(filePath))
                input.CopyTo(outputFileStream);
        }

        public static Stream ToStream(this string s)
        {
            MemoryStream stream = new MemoryStream();
            // The writer is left undisposed, because disposing it would close the MemoryStream.
            // Its default encoding is UTF-8 without a byte order mark.
            StreamWriter writer = new StreamWriter(stream);
            writer.Write(s);
            writer.Flush();
            stream.Position = 0;
            return stream;
        }

        public static string ToStringWithEncoding(this Stream stream, Encoding encoding = null)
        {
            if (encoding == null)
                encoding = Encoding.UTF8;
            // Disposing the reader also disposes the stream, so the stream is unusable afterwards;
            // reading begins at its current position.
            using (StreamReader reader = new StreamReader(stream, encoding))
                return reader.ReadToEnd();
        }
    }
}
