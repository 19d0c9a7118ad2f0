using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Xunit;
using ZalviRa.Elements.Beryllium.AMCPOC;
using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Mercury.Core;

namespace ZalviRa.Dashboard.Tests
{
	public class BerylliumTests
	{
		static Contents Content(string title, int category)
		{
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".rpc");
			new ZipArchive(File.Create(path), ZipArchiveMode.Create).Dispose();
			var content = new Contents { Title = title, Description = "tree,oak", Guid = Guid.NewGuid().ToString(), RpcId = "AQIDBAUGBwg=", Category = new ContentCategory { Id = category } };
			content.Locations.Add(new ContentLocations { LocalUri = path, IsLocal = true });
			return content;
		}

		static readonly byte[] PluginId = { 1, 2, 3, 4, 5, 6, 7, 8 };

		// The CAD plug-in stand-in sends the listener at port a content request carrying its PluginInfo
		// (id, permissions). Gives each item of the selection table answered: its title and its
		// licence flags, in the header and in the item.
		internal static List<object[]> AskForSelectionTable(int port)
		{
			var info = new ParamArray();
			info.add(18, PluginId);
			info.add(20, new ParamArray());
			var request = new NetworkMessage { protocol = 51001, message = 10002, payload = info };
			var frame = BitConverter.GetBytes(request.length() + 4).Concat(BitConverter.GetBytes(NetworkMessage.NET_MSG)).Concat(request.toStream()).ToArray();
			using (var client = new TcpClient("127.0.0.1", port))
			{
				client.GetStream().Write(frame, 0, frame.Length);
				var reader = new BinaryReader(client.GetStream());
				byte[] reply = reader.ReadBytes(reader.ReadInt32());
				Assert.Equal(NetworkMessage.NET_MSG, BitConverter.ToInt32(reply, 0));
				var response = new NetworkMessage();
				Assert.Equal(1, response.fromStream(reply.Skip(4).ToArray()));
				var items = new List<object[]>();
				foreach (ParamElement item in ((ParamArray)response.payload.elements[2].value).elements)
				{
					var tuple = (ParamArray)item.value;
					var header = (ParamArray)((ParamArray)tuple.elements[4].value).elements[0].value;
					items.Add(new object[] { Encoding.ASCII.GetString((byte[])header.elements[1].value), header.elements[3].value, tuple.elements[3].value });
				}
				return items;
			}
		}

		// The item the stand-in should get for content: its title and the flags OldSerializers computes.
		internal static object[] Expected(Contents content)
		{
			var id = new IdString();
			id.FromStream(BitConverter.GetBytes(PluginId.Length).Concat(PluginId).ToArray());
			var method = OldSerializers.LicenseMethods.ContentSpecific;
			return new object[] { content.Title, OldSerializers.IsLicensed(id.ToHumanReadableString(), content, method, default(NetworkListener.Licensed), 1),
				OldSerializers.IsLicensed(id.ToHumanReadableString(), content, method, default(NetworkListener.Licensed), 5) };
		}

		[Fact]
		public void PluginGetsSelectionTableOfVerifiedContentWithLicenceFlags()
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			Contents oak = Content("Oak", 2);
			var retriever = new ContentRetriever();
			retriever.setContent(new List<Contents> { oak, Content("Broken", 9) });
			var listener = new NetworkListener(port);
			listener.setContent(retriever);
			listener.Start();
			try
			{
				Assert.Equal(new List<object[]> { Expected(oak) }, AskForSelectionTable(port));
			}
			finally
			{
				listener.Stop();
			}
		}
	}
}
