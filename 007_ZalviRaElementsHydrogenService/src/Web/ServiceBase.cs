using System;
using System.Text;
using System.Collections;
using System.Net;
using System.IO;
using System.Web;
using System.Reflection;
using System.Configuration;
using ZalviRa.Elements.Hydrogen.Domain.Sync;


namespace ZalviRa.Elements.Hydrogen.Service.Web
{
	/// <summary>
	/// Base class for clients that post data to the remote web service.
	/// </summary>
	public class ServiceBase
	{
		public ServiceBase()
		{
		}
		public ServiceBase(string username, string key)
			: this()
		{
		}
					
		
		/// <summary>
		/// Return the URL to the service. Allows the Service description to defib its own part of the URL space. 
		/// </summary>
		/// <returns></returns>
		public virtual string  ServiceUrl
		{
			get
			{
				return String.Empty;
			}
		}

		protected string ServicePath 
		{
			get
			{
				// The full URL is the configured root followed by the subclass's ServiceUrl, with
				// no separator added, so the root must carry any trailing slash.
				return string.Format("{0}{1}",ConfigurationManager.AppSettings.Get("URL_ServiceRoot"),ServiceUrl);
			}
		}



		/// <summary>
		/// get the external ip address for this machine; currently not resolved
		/// </summary>
		/// <returns></returns>
		public static string GetIPAddress()
		{
			string externalIP = "";
			return externalIP;

		}





		/// <summary>
		/// post data to the service's own URL (the root followed by ServiceUrl).
		/// </summary>
		/// <param name="vars">a bunch of parameters</param>
		/// <param name="parser"></param>
		/// <returns></returns>
		public Response makePost(Hashtable vars, ResponseParser.DataParser parser)
		{
			return makePost(vars, String.Empty, parser);
		}

		/// <summary>
		/// post data to the server.
		/// </summary>
		/// <param name="vars">a bunch of parameters</param>
		/// <param name="url"></param>
		/// <param name="parser"></param>
		/// <returns></returns>
		public Response makePost(Hashtable vars, string url, ResponseParser.DataParser parser)
		{
			vars["cu"] = ConfigurationManager.AppSettings.Get("WEBSERVICE_user");//the customer username
            vars["ck"] = ConfigurationManager.AppSettings.Get("WEBSERVICE_key");//the customer key

			// These machine details are added to every post, overwriting any caller-supplied
			// values with the same keys.
			vars["mac"] = MachineInformation.GetMacAddress();
			vars["machine_name"] = MachineInformation.GetMachineName();
			//NOTE: for the local to work the machine must have a config file
			vars["local_ipaddress"] = MachineInformation.GetIPAddress();
			vars["ipaddress"] = GetIPAddress();
			vars["os_description"] = MachineInformation.GetOSVersion();
			vars["application_version"] = Assembly.GetEntryAssembly().GetName().ToString();

		
			StringBuilder sb = new StringBuilder();
			byte[] post_data = encodePostData(vars);
			HttpWebRequest WebRequest;
			
			//
			// Perform the call
			//
			try 
			{
				WebRequest=(HttpWebRequest)System.Net.WebRequest.Create(ServicePath + url);
				// The request is sent as HTTP/1.0 with an explicit Content-Length, so the body
				// must be fully encoded before the stream is opened.
				WebRequest.ProtocolVersion = System.Net.HttpVersion.Version10;
				WebRequest.Method="POST";
				WebRequest.ContentType="application/x-www-form-urlencoded";
				WebRequest.ContentLength=post_data.Length;
				Stream WebStream=WebRequest.GetRequestStream();
				WebStream.Write(post_data,0,post_data.Length);
				WebStream.Close();
			} 
			catch (Exception e) 
			{
				// Any failure while connecting or writing the body is rethrown with the original
				// as inner exception, so callers see one exception type.
				Exception newe = new Exception(e.Message + "Exception Thrown executing SendData",e);
				throw newe;
			}

			//
			// Get the response
			//
			try
			{
				using (HttpWebResponse WebResponse=(HttpWebResponse)WebRequest.GetResponse())
				using (StreamReader WebStream	= new StreamReader(WebResponse.GetResponseStream()))
				{
					sb.Append(WebStream.ReadToEnd());
				}
			}
            catch (Exception e)
            {
                Exception newe = new Exception(e.Message + "Exception thrown formatting response", e);
                throw newe;
            }

			// The raw response text is handed to the caller's parser; an empty body still reaches
			// the parser.
			return ResponseParser.parse(sb.ToString(),parser);
		}

		/// <summary>
		/// encode post data
		/// </summary>
		/// <param name="vars"></param>
		/// <returns></returns>
		protected byte[] encodePostData(Hashtable vars)
		{
			byte[] post_data;
			try 
			{
				// ASCII is enough here because buildPostDataString URL-encodes every value; keys
				// are not encoded, so a non-ASCII key would be lost.
				ASCIIEncoding ascii=new ASCIIEncoding();
				string sData = buildPostDataString(vars);
				
				post_data =ascii.GetBytes(sData);
			} 
			catch (Exception e) 
			{
				Exception temp = new Exception(e.Message + "Exception Thrown building and encodeing the SendData",e);
				throw temp;
			}

			return post_data;
		}

		/// <summary>
		/// build the post data string
		/// </summary>
		/// <param name="vars"></param>
		/// <returns></returns>
		protected string buildPostDataString(Hashtable vars)
		{
			string post_data="";

			IDictionaryEnumerator ide = vars.GetEnumerator();
			int i = 0, vc = vars.Count;
			
			while (ide.MoveNext())
			{
				// Keys are emitted in Hashtable enumeration order, which is unspecified, so the
				// field order of the body can change between runs.
				post_data+= ide.Key + "=" + HttpUtility.UrlEncode(ide.Value.ToString());
				// The separator is skipped after the last entry; for three pairs this gives
				// "a=1&b=2&c=3". An empty table yields an empty string.
				if (i != (vc-1))
				{
					post_data += "&";
				}
				i++;
			}
			return post_data;
		}	
    }
}
