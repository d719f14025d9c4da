// Stand-in for the tabtoy run-time (DataReader and Logger; the rest of tabtoy is in src/tabtoy).
// Little-endian data: a field is an int32 tag followed by its value (Int32 and Enum 4 bytes, Float
// a 4-byte IEEE float, String an int32 byte count and UTF-8 bytes, Struct an int32 byte count and
// the struct's own fields). ReadTag returns -1 where the stream or struct has no bytes left.
using System;
using System.IO;
using System.Text;

namespace tabtoy
{
    public class DataReader
    {
        private readonly BinaryReader m_Reader;
        private readonly long m_BoundPos;

        public DataReader(Stream stream) : this(stream, stream.Length)
        {
        }

        public DataReader(Stream stream, long boundPos)
        {
            m_Reader = new BinaryReader(stream, Encoding.UTF8, true);
            m_BoundPos = boundPos;
        }

        public int ReadTag()
        {
            if (m_Reader.BaseStream.Position >= m_BoundPos)
            {
                return -1;
            }
            return m_Reader.ReadInt32();
        }

        public int ReadInt32()
        {
            return m_Reader.ReadInt32();
        }

        public float ReadFloat()
        {
            return m_Reader.ReadSingle();
        }

        public string ReadString()
        {
            int length = m_Reader.ReadInt32();
            return Encoding.UTF8.GetString(m_Reader.ReadBytes(length));
        }

        public T ReadEnum<T>()
        {
            return (T)Enum.ToObject(typeof(T), m_Reader.ReadInt32());
        }

        public T ReadStruct<T>(DeserializeHandler<T> handler) where T : class, new()
        {
            int length = m_Reader.ReadInt32();
            long bound = m_Reader.BaseStream.Position + length;
            T ins = new T();
            handler(ins, new DataReader(m_Reader.BaseStream, bound));
            m_Reader.BaseStream.Position = bound;
            return ins;
        }
    }

    public class Logger
    {
        public void ErrorLine(string format, params object[] args)
        {
            Console.Error.WriteLine(LogTarget.LevelToString(LogLevel.Error) + string.Format(format, args));
        }
    }
}
