namespace ElleLix.Visualization.AttributeManager
{
   using System;
   using System.IO;

   /// <summary>
   /// Saves and loads the streams of an attribute group as one stream: the version, the number of streams, then
   /// each stream's length and bytes. Slot 0 holds the attributes table.
   /// </summary>
   internal sealed class AttributeGroupSerializer : IDisposable
   {
      private const int StreamCount = 1;

      private readonly MemoryStream[] streams = new MemoryStream[StreamCount];

      /// <summary>
      /// The stream slots, to fill before saving and to read after loading.
      /// </summary>
      public MemoryStream[] GetAttributeStreams()
      {
         return this.streams;
      }

      /// <summary>
      /// The saved streams, positioned at the start.
      /// </summary>
      public Stream Save(int version)
      {
         var output = new MemoryStream();
         var writer = new BinaryWriter(output);
         writer.Write(version);
         writer.Write(this.streams.Length);
         foreach (var stream in this.streams)
         {
            var bytes = stream?.ToArray() ?? new byte[0];
            writer.Write(bytes.Length);
            writer.Write(bytes);
         }

         output.Position = 0;
         return output;
      }

      /// <summary>
      /// Reads the streams from the stream's position into the slots, each positioned at its start.
      /// </summary>
      public void Load(Stream stream)
      {
         var reader = new BinaryReader(stream);
         reader.ReadInt32();
         var count = reader.ReadInt32();
         for (int i = 0; i < count; i++)
         {
            var bytes = reader.ReadBytes(reader.ReadInt32());
            if (i < this.streams.Length)
            {
               this.streams[i] = new MemoryStream(bytes);
            }
         }
      }

      public void Dispose()
      {
         foreach (var stream in this.streams)
         {
            stream?.Dispose();
         }
      }
   }
}
