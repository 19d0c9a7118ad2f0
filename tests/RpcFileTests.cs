using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using Xunit;
using ZalviRa.Elements.Mercury.Core;

namespace ZalviRa.Dashboard.Tests
{
	public class RpcFileTests
	{
		// Writes an .rpc file: a zip archive whose entry names are the keys.
		internal static string WriteRpc(Dictionary<string, byte[]> entries)
		{
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".rpc");
			using (ZipArchive zip = new ZipArchive(File.Create(path), ZipArchiveMode.Create))
			{
				foreach (var entry in entries)
				{
					using (Stream s = zip.CreateEntry(entry.Key).Open()) s.Write(entry.Value, 0, entry.Value.Length);
				}
			}
			return path;
		}

		[Fact]
		public void RpcFileReadsBackThroughRpcAndGetGuid()
		{
			string path = WriteRpc(new Dictionary<string, byte[]>
			{
				{ "version", BitConverter.GetBytes(8) },
				{ "metadata/author", Encoding.ASCII.GetBytes("Ann") },
				{ "metadata/contentname", Encoding.ASCII.GetBytes("Oak Tree") },
				{ "metadata/id", new byte[] { 8, 0, 0, 0, 1, 2, 3, 4, 5, 6, 7, 8 } },
				{ "metadata/preview", new byte[] { 66, 77, 1 } },
				{ "object properties/height", BitConverter.GetBytes(2.5) },
			});
			RPC rpc = new RPC(path);
			Assert.Equal("Ann", rpc.author);
			Assert.Equal("Oak Tree", rpc.contentName);
			Assert.Equal("8-0410-6105-0Q3G-G", rpc.id);
			Assert.Equal(2.5, rpc.height);
			Assert.Equal("Qk0B", rpc.preview_base64);
			Assert.Equal(rpc.id, RPCAccessor.GetGUID(path));
			Assert.Equal(8, RPCAccessor.GetVersion(path));
		}

		[Fact]
		public void MissingEntriesReadAsFallbackAndGiveNoGuid()
		{
			string path = WriteRpc(new Dictionary<string, byte[]> { { "version", BitConverter.GetBytes(8) } });
			RPC rpc = new RPC(path);
			Assert.Equal("\0", rpc.description);
			Assert.Equal(0, rpc.contentType);
			Assert.Equal("AA==", rpc.preview_base64);
			Assert.Null(RPCAccessor.GetGUID(path));
		}
	}
}
