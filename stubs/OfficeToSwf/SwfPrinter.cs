// Stand-in for an Office-to-Flash printer (a program that prints Office documents to .swf; none is served by
// Debian or any package registry here): it writes a blank one-frame SWF movie in place of the document's pages.
using System;
using System.IO;

namespace OfficeToSwf
{
    public static class SwfPrinter
    {
        /// <summary>
        /// Writes target as a blank SWF (version 9, 12 fps, one empty frame) standing for source.
        /// </summary>
        public static void Print(string source, string target)
        {
            if (!File.Exists(source))
                throw new FileNotFoundException("no document to print", source);
            byte[] movie =
            {
                (byte)'F', (byte)'W', (byte)'S', 9, 17, 0, 0, 0, // signature, version, file length
                0x00,                                           // frame rectangle of 0 bits
                0x00, 0x0C,                                     // 12 frames a second
                0x01, 0x00,                                     // one frame
                0x40, 0x00,                                     // ShowFrame
                0x00, 0x00                                      // End
            };
            File.WriteAllBytes(target, movie);
        }
    }
}
