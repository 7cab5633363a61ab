/*
 * Builds a PCM WAV stream in either a file or a fixed memory buffer. Each constructor writes a
 * header with a zero data length. WriteData appends samples and adds to _dataLength, and closing
 * seeks back to rewrite the header with the real length. Each constructor sets only its own stream
 * field, so a file writer must be closed with CloseWavWriterFile and a memory writer with
 * CloseWavWriterMemory.
 */
using System;
using System.IO;
using System.Text;

namespace Ixrerio.Busi
{
    public class WavWriter
    {
        private int _dataLength;
        private int _sampleRate;
        private int _bitsPerSample;
        private int _channels;

        private readonly MemoryStream _memoryStream;
        private readonly FileStream _wavFile;
        private readonly BinaryWriter _wavWriter;

        private readonly byte[] _memoryBuffer;

        private void WriteString(string str)
        {
            // With the writer's ASCII encoding each char becomes one byte, so every tag takes
            // exactly four bytes.
            _wavWriter.Write(str[0]);
            _wavWriter.Write(str[1]);
            _wavWriter.Write(str[2]);
            _wavWriter.Write(str[3]);
        }

        private void WriteHeader(int length)
        {
            WriteString("RIFF");
            // The RIFF size counts everything after its own eight bytes: 36 bytes of remaining
            // header plus the data.
            _wavWriter.Write(36 + length);
            WriteString("WAVE");
            WriteString("fmt ");
            _wavWriter.Write(16);

            // For 16-bit stereo at 44100 Hz, blockSize is 16/8*2 = 4 and byteRate is 176400.
            int blockSize = _bitsPerSample / 8 * _channels;
            int byteRate = blockSize * _sampleRate;

            _wavWriter.Write((short)1); // PCM
            _wavWriter.Write((short)_channels);
            _wavWriter.Write(_sampleRate);
            _wavWriter.Write(byteRate);
            _wavWriter.Write((short)blockSize);
            _wavWriter.Write((short)_bitsPerSample);
            
            WriteString("data");
            _wavWriter.Write(length);
        }

        public WavWriter(String fileName, int sampleRate, int bitsPerSample, int channels) {
            _wavFile = File.Open(fileName, FileMode.Create, FileAccess.Write);
            _wavWriter = new BinaryWriter(_wavFile, Encoding.ASCII);
            Initialize(sampleRate, bitsPerSample, channels);
        }

        public WavWriter(int dataSize, int sampleRate, int bitsPerSample, int channels)
        {
            // A MemoryStream over a fixed array can't grow, so the header and all samples must fit
            // in this buffer or writes throw.
            _memoryBuffer = new byte[dataSize + 60];
            _memoryStream = new MemoryStream(_memoryBuffer);
            _wavWriter = new BinaryWriter(_memoryStream, Encoding.ASCII);
            Initialize(sampleRate, bitsPerSample, channels);
        }

        private void Initialize(int sampleRate, int bitsPerSample, int channels)
        {
            _dataLength = 0;
            _sampleRate = sampleRate;
            _bitsPerSample = bitsPerSample;
            _channels = channels;
            WriteHeader(_dataLength);
        }

        public void CloseWavWriterFile()
        {
            _wavWriter.Flush();
            _wavFile.Seek(0, SeekOrigin.Begin);
            WriteHeader(_dataLength);
            _wavWriter.Close();
            _wavFile.Close();
        }

        public byte[] CloseWavWriterMemory()
        {
            // Read before seeking back, because rewriting the header leaves the position at the
            // header's end; this is how many bytes are returned.
            int actualLength = (int)_wavWriter.BaseStream.Position;
            _wavWriter.Flush();
            _memoryStream.Seek(0, SeekOrigin.Begin);
            WriteHeader(_dataLength);
            _wavWriter.Close();
            _memoryStream.Close();
            
            var returnBuffer = new byte[actualLength];
            for (int n = 0; n < actualLength; n++) {
                returnBuffer[n] = _memoryBuffer[n];
            }
            return returnBuffer;
        }

        public void WriteData(short[] data)
        {
            foreach (short sample in data)
            {
                _wavWriter.Write(sample);
            }
            // Each short is written as two bytes, so 1000 samples add 2000 to the length.
            _dataLength += data.Length * sizeof(short);
        }
    }
}
