/*
 * Converts AMR narrowband audio, from a file or a byte array, into WAV data that is either written
 * to a file or returned as bytes. Each public entry point first strips the six-byte header and
 * stores the frame bytes in _rawAmrData. DecodeAmrData then walks the frames, reading each frame's
 * length from the frame type in its first byte and passing the frame to the native opencore
 * decoder. WavWriter finally wraps the collected 16-bit samples.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;


namespace Ixrerio.Busi
{
    public class AmrConverter
    {
        /// <summary>
        /// Frame bytes of the current input with the header removed; each public method overwrites
        /// this before decoding, and the decode methods read it.
        /// </summary>
        private byte[] _rawAmrData;

        

        [DllImport("libopencore-amrnb.0.1.1.dll")]
        public static extern IntPtr Decoder_Interface_init();

        [DllImport("libopencore-amrnb.0.1.1.dll")]
        public static extern void Decoder_Interface_exit(IntPtr state);

        [DllImport("libopencore-amrnb.0.1.1.dll")]
        public static extern short Decoder_Interface_Decode(IntPtr state, [In] byte[] dataIn, [Out] short[] dataOut, int bfi);

        public void DecodeAmrFileToWavFile(string fileToDecode, string decodedFileName)
        {
            _rawAmrData = ReadBinaryDataFromAmrFile(fileToDecode);

            short[] decodedData = DecodeAmrData();

            WriteDecodedAmrToFile(decodedFileName, decodedData);
        }

        public byte[] DecodeAmrFileToWavMemory(string fileToDecode)
        {
            _rawAmrData = ReadBinaryDataFromAmrFile(fileToDecode);

            short[] decodedData = DecodeAmrData();

            return WriteDecodedAmrToMemory(decodedData);
        }

        public byte[] DecodeAmrBytesToWavMemory(byte[] amrData)
        {
            _rawAmrData = GetAmrBytesWithoutHeader(amrData);

            short[] decodedData = DecodeAmrData();

            return WriteDecodedAmrToMemory(decodedData);
        }

        private byte[] GetAmrBytesWithoutHeader(byte[] amrDataWithHeader)
        {
            // Input shorter than six bytes gives a negative length, so this allocation throws.
            byte[] amrDataWithoutHeader = new byte[amrDataWithHeader.Length - 6]; // 6 for the amr header

            int index = 0;

            for (int i = 6; i < amrDataWithHeader.Length; i++)
            {
                amrDataWithoutHeader[index] = amrDataWithHeader[i];
                index++;
            }

            return amrDataWithoutHeader;
        }

        private int DetermineFrameSize(byte[] amrData, int currentDecodeByte)
        {
            // The frame type is bits 3 to 6 of the frame's first byte; for example a first byte of
            // 0x3C gives (0x3C >> 3) & 0x0F = 7.
            int frameHeader = (int)((amrData[currentDecodeByte] >> 3) & 0x0F);

            // Each case returns the whole frame length in bytes, counting this first byte; types 8
            // to 15 are rejected, so decoding stops with an exception at such a frame.
            switch (frameHeader)
            {
                case 0:
                    return 13;

                case 1:
                    return 14;

                case 2:
                    return 16;

                case 3:
                    return 18;

                case 4:
                    return 20;

                case 5:
                    return 21;

                case 6:
                    return 27;

                case 7:
                    return 32;

                default:
                    {
                        throw new AmrConverterException("Invalid Frame Size");
                    }
            }
        }

        private short[] DecodeAmrFrame(int currentDecodeByte, int frameSize, ref IntPtr state)
        {
            byte[] frameData = new byte[frameSize];

            int frameIndex = 0;

            // A last frame that is cut short by the end of data is copied only as far as the data
            // goes, and the rest of frameData stays zero.
            for (int i = currentDecodeByte; (i < _rawAmrData.Length) && (i < currentDecodeByte + frameSize); i++)
            {
                frameData[frameIndex] = _rawAmrData[i];
                frameIndex++;
            }

            // The decoder writes 160 samples for each frame.
            short[] decodedData = new short[160];
            decodedData.Initialize();

            // The 0 passed as bfi marks the frame as good; a -1 result becomes an
            // AmrConverterException.
            short decoderResults = Decoder_Interface_Decode(state, frameData, decodedData, 0);

            if (decoderResults == -1)
            {
                throw new AmrConverterException("Decoder Error");
            }

            return decodedData;
        }

        private short[] DecodeAmrData()
        {
            // One decoder state is shared by all frames of this input and is released after the
            // loop.
            IntPtr state = Decoder_Interface_init();

            List<short> decodedArray = new List<short>();

            int currentDecodeByte = 0;

            // Each pass reads the frame length from the byte at currentDecodeByte and advances by
            // that length; for example, 64 bytes of type-7 frames are decoded from offsets 0 and
            // 32, and the loop ends at 64.
            while (currentDecodeByte < _rawAmrData.Length)
            {
                int currentFrameSize = DetermineFrameSize(_rawAmrData, currentDecodeByte);

                decodedArray.AddRange(DecodeAmrFrame(currentDecodeByte, currentFrameSize, ref state));

                currentDecodeByte = currentDecodeByte + currentFrameSize;
            }

            Decoder_Interface_exit(state);

            return decodedArray.ToArray();
        }

        private byte[] ReadBinaryDataFromAmrFile(string fileName)
        {
            // Reads byte by byte until EndOfStreamException ends the loop; the encoding has no
            // effect on ReadByte.
            BinaryReader binReader = new BinaryReader(File.Open(fileName, FileMode.Open), System.Text.Encoding.ASCII);

            List<byte> rawData = new List<byte>();

            // Counting starts at 1, so counts 1 to 6 are skipped, which is the same six-byte
            // header that GetAmrBytesWithoutHeader drops.
            int currentByte = 1;

            try
            {
                while (true)
                {
                    byte tempByte = binReader.ReadByte();

                    // start copying at after the first 6 bytes as it contains the amr header
                    if (currentByte > 6)
                    {
                        rawData.Add(tempByte);
                    }

                    currentByte++;
                }
            }
            catch (EndOfStreamException)
            {
                // intentionally ignore, just gives us a quick way to read files
            }
            finally
            {
                binReader.Close();
            }

            return rawData.ToArray();
        }

        private void WriteDecodedAmrToFile(string decodedFileName, short[] decodedData)
        {
            WavWriter wavWriter = new WavWriter(decodedFileName, 8000, 16, 1);

            wavWriter.WriteData(decodedData);

            wavWriter.CloseWavWriterFile();
        }

        private byte[] WriteDecodedAmrToMemory(short[] decodedData)
        {
            // The size is two bytes per 16-bit sample; for example, 50 frames give 8000 samples
            // and 16000 bytes.
            WavWriter wavWriter = new WavWriter(decodedData.Length * 2, 8000, 16, 1);

            wavWriter.WriteData(decodedData);

            byte[] wavData = wavWriter.CloseWavWriterMemory();

            return wavData;
        }
    }

    public class AmrConverterException : Exception
    {
        public AmrConverterException(string message)
            : base(message)
        {
        }

        public AmrConverterException(string message, Exception innerExcetion)
            : base(message, innerExcetion)
        {
        }
    }
}
