// Stand-in for WorldBuilderEngine, the Civilization V SDK's map engine, which can't be had: a Map reads a .Civ5Map file's header.
using System;
using System.IO;
using System.Text;

namespace WorldBuilderEngine
{
    public class Map
    {
        public Map(Object owner)
        {
        }

        public string MapName { get; private set; }

        public string Description { get; private set; }

        public bool Load(string filePath)
        {
            try
            {
                using (BinaryReader reader = new BinaryReader(File.OpenRead(filePath)))
                {
                    // Seven block lengths follow the 14-byte header, then the blocks
                    reader.BaseStream.Position = 14;
                    uint[] lengths = new uint[7];
                    string[] blocks = new string[7];
                    for (int i = 0; i < 7; i++)
                    {
                        lengths[i] = reader.ReadUInt32();
                    }
                    for (int i = 0; i < 7; i++)
                    {
                        if (lengths[i] > reader.BaseStream.Length - reader.BaseStream.Position)
                        {
                            return false;
                        }
                        blocks[i] = Encoding.UTF8.GetString(reader.ReadBytes((int)lengths[i])).TrimEnd('\0');
                    }
                    MapName = blocks[5];
                    Description = blocks[6];
                    return true;
                }
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return false;
            }
        }
    }
}
