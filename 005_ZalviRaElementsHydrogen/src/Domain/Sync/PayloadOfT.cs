namespace ZalviRa.Elements.Hydrogen.Domain.Sync
{
	/// <summary>
	/// A generic implementation of the Payload class.
	/// </summary>
	public class Payload<T> : Payload where T : class
	{
		/// <summary>
		/// Data that will be synchronized.
		/// </summary>
		public T Data { get; set; }

		/// <summary>
		/// Gets the generic payload data.
		/// </summary>
		public override TResult GetData<TResult>()
		{
			// Casting through object lets the as-cast compile between unrelated type parameters;
			// returns null when Data is null or not a TResult.
			return (object)Data as TResult;
		}

		#region Constuctors

		public Payload(T data)
			: base()
		{
			Data = data;
		}

		#endregion

		#region ToJson / FromJson

		/// <summary>
		/// Serializes this Payload to JSON.
		/// </summary>
		public override string ToJSON()
		{
			return Serialize<T>(Data);
		}

		/// <summary>
		/// Deserializes the JSON string passed in and stores it as the payload data.
		/// </summary>
		/// <param name="json"></param>
		public override void FromJSON(string json)
		{
			Data = Deserialize<T>(json);
		}

		#endregion

		#region Cast Overloads

		public static implicit operator Payload<T>(T data)
		{
			return new Payload<T>(data);
		}
		public static implicit operator T(Payload<T> classInstance)
		{
			// A null payload throws NullReferenceException here rather than yielding null.
			return classInstance.Data;
		}

		#endregion
	}
}
