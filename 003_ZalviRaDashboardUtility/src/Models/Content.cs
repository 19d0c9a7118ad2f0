/*
 * Content wraps a Contents object so a view can bind to it. Almost every property reads and writes
 * straight through to the wrapped reference and raises PropertyChanged only when the value
 * actually changes. The wrapper holds no copy, so edits land on the shared Contents instance, and
 * edits made on that instance directly raise no event here. Properties marked JsonIgnore are left
 * out when Newtonsoft.Json serializes a Content, while the rest, including ContentReference
 * itself, are written.
 */
namespace ZalviRa.Dashboard.Utility.Models
{

	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using ZalviRa.Elements.Hydrogen.Domain;
	using Newtonsoft.Json;

	public class Content: INotifyPropertyChanged
	{
		/// <summary>
		/// The wrapped domain object; it must be non-null before any forwarded property is read or
		/// written, or a NullReferenceException follows.
		/// </summary>
		private Contents m_contentReference;

		public Contents ContentReference
		{
			get { return m_contentReference; }
			set
			{
				// Swapping the reference announces only ContentReference; bindings to Title, Id
				// and the other forwarded names get no event even though their values now come
				// from the new object.
				if (m_contentReference != value)
				{
					m_contentReference = value;
					this.OnPropertyChanged("ContentReference");
				}
			}
		}

		public Accounts Author
		{
			get
			{
				// Goes through the ContentReference property rather than the field, which returns
				// the same object.
				return this.ContentReference.Author;
			}
			set
			{
				if (this.ContentReference.Author != value)
				{
					this.ContentReference.Author = value;
					this.OnPropertyChanged("Author");
				}
			}
		}

		/// <summary>
		/// JsonIgnore drops this from Newtonsoft.Json output; the same holds for Channels,
		/// ContentType, Locations, OldCategory and IsUnavailableInRevit.
		/// </summary>
		[JsonIgnore]
		public ContentCategory Category
		{
			get
			{
				return this.m_contentReference.Category;
			}
			set
			{
				if (this.m_contentReference.Category != value)
				{
					this.m_contentReference.Category = value;
					this.OnPropertyChanged("Category");
				}
			}
		}

		[JsonIgnore]
		public ICollection<Channel> Channels
		{
			get
			{
				return this.m_contentReference.Channels;
			}
			set
			{
				// Collections are compared by reference: assigning a new collection raises an
				// event even if its items are equal, while adding to or removing from the current
				// one raises nothing.
				if (this.m_contentReference.Channels != value)
				{
					this.m_contentReference.Channels = value;
					this.OnPropertyChanged("Channels");
				}
			}
		}

		[JsonIgnore]
		public ContentType ContentType
		{
			get
			{
				return this.m_contentReference.ContentType;
			}
			set
			{
				if (this.m_contentReference.ContentType != value)
				{
					this.m_contentReference.ContentType = value;
					this.OnPropertyChanged("ContentType");
				}
			}
		}

		public string Description
		{
			get
			{
				return this.m_contentReference.Description;
			}
			set
			{
				if (this.m_contentReference.Description != value)
				{
					this.m_contentReference.Description = value;
					this.OnPropertyChanged("Description");
				}
			}
		}

		public string FileHash
		{
			get
			{
				return this.m_contentReference.FileHash;
			}
			set
			{
				if (this.m_contentReference.FileHash != value)
				{
					this.m_contentReference.FileHash = value;
					this.OnPropertyChanged("FileHash");
				}
			}
		}

		public string Filename
		{
			get
			{
				return this.m_contentReference.Filename;
			}
			set
			{
				if (this.m_contentReference.Filename != value)
				{
					this.m_contentReference.Filename = value;
					this.OnPropertyChanged("Filename");
				}
			}
		}

		public int FileSize
		{
			get
			{
				return this.m_contentReference.FileSize;
			}
			set
			{
				if (this.m_contentReference.FileSize != value)
				{
					this.m_contentReference.FileSize = value;
					this.OnPropertyChanged("FileSize");
				}
			}
		}

		public string Guid
		{
			get
			{
				return this.m_contentReference.Guid;
			}
			set
			{
				if (this.m_contentReference.Guid != value)
				{
					this.m_contentReference.Guid = value;
					this.OnPropertyChanged("Guid");
				}
			}
		}

		public int Height
		{
			get
			{
				return this.m_contentReference.Height;
			}
			set
			{
				if (this.m_contentReference.Height != value)
				{
					this.m_contentReference.Height = value;
					this.OnPropertyChanged("Height");
				}
			}
		}

		public int Id
		{
			get
			{
				return this.m_contentReference.Id;
			}
			set
			{
				if (this.m_contentReference.Id != value)
				{
					this.m_contentReference.Id = value;
					this.OnPropertyChanged("Id");
				}
			}
		}

		public string ImageHash
		{
			get
			{
				return this.m_contentReference.ImageHash;
			}
			set
			{
				if (this.m_contentReference.ImageHash != value)
				{
					this.m_contentReference.ImageHash = value;
					this.OnPropertyChanged("ImageHash");
				}
			}
		}

		public bool IsZalviRa
		{
			get
			{
				return this.m_contentReference.IsZalviRa;
			}
			set
			{
				if (this.m_contentReference.IsZalviRa != value)
				{
					this.m_contentReference.IsZalviRa = value;
					this.OnPropertyChanged("IsZalviRa");
				}
			}
		}

		public bool IsHidden
		{
			get
			{
				return this.m_contentReference.IsHidden;
			}
			set
			{
				if (this.m_contentReference.IsHidden != value)
				{
					this.m_contentReference.IsHidden = value;
					this.OnPropertyChanged("IsHidden");
				}
			}
		}

		[JsonIgnore]
		public ICollection<ContentLocations> Locations
		{
			get
			{
				return this.m_contentReference.Locations;
			}
			set
			{
				if (this.m_contentReference.Locations != value)
				{
					this.m_contentReference.Locations = value;
					this.OnPropertyChanged("Locations");
				}
			}
		}

		[JsonIgnore]
		public ContentOldCategory OldCategory
		{
			get
			{
				return this.m_contentReference.OldCategory;
			}
			set
			{
				if (this.m_contentReference.OldCategory != value)
				{
					this.m_contentReference.OldCategory = value;
					this.OnPropertyChanged("OldCategory");
				}
			}
		}

		/// <summary>
		/// Forwarded independently of OldCategory; setting one raises no event for the other.
		/// </summary>
		public int OldCategoryId
		{
			get
			{
				return this.m_contentReference.OldCategoryId;
			}
			set
			{
				if (this.m_contentReference.OldCategoryId != value)
				{
					this.m_contentReference.OldCategoryId = value;
					this.OnPropertyChanged("OldCategoryId");
				}
			}
		}

		public DateTime? PublishDate
		{
			get
			{
				return this.m_contentReference.PublishDate;
			}
			set
			{
				// Lifted comparison on DateTime?, so a change between null and a date counts.
				if (this.m_contentReference.PublishDate != value)
				{
					this.m_contentReference.PublishDate = value;
					this.OnPropertyChanged("PublishDate");
				}
			}
		}

		public string RpcId
		{
			get
			{
				return this.m_contentReference.RpcId;
			}
			set
			{
				if (this.m_contentReference.RpcId != value)
				{
					this.m_contentReference.RpcId = value;
					this.OnPropertyChanged("RpcId");
				}
			}
		}

		public string Sha1
		{
			get
			{
				return this.m_contentReference.Sha1;
			}
			set
			{
				if (this.m_contentReference.Sha1 != value)
				{
					this.m_contentReference.Sha1 = value;
					this.OnPropertyChanged("Sha1");
				}
			}
		}

		public DateTime? SubmissionDate
		{
			get
			{
				return this.m_contentReference.SubmissionDate;
			}
			set
			{
				if (this.m_contentReference.SubmissionDate != value)
				{
					this.m_contentReference.SubmissionDate = value;
					this.OnPropertyChanged("SubmissionDate");
				}
			}
		}

		public string Title
		{
			get
			{
				return this.m_contentReference.Title;
			}
			set
			{
				if (this.m_contentReference.Title != value)
				{
					this.m_contentReference.Title = value;
					this.OnPropertyChanged("Title");
				}
			}
		}

		/// <summary>
		/// The only state kept on the wrapper rather than in Contents, so two wrappers around the
		/// same Contents can hold different values for it, and replacing ContentReference leaves it
		/// unchanged.
		/// </summary>
		bool m_isUnavailableInRevit;

		[JsonIgnore]
		public bool IsUnavailableInRevit
		{
			get
			{
				return m_isUnavailableInRevit;
			}
			set
			{
				// No equality check here: every assignment raises an event, even with an unchanged
				// value; IsSynchronized below behaves the same.
				m_isUnavailableInRevit = value;
				OnPropertyChanged("IsUnavailableInRevit");
			}
		}

		public bool IsSynchronized
		{
			get
			{
				return m_contentReference.IsSynchronized;
			}
			set
			{
				m_contentReference.IsSynchronized = value;
				OnPropertyChanged("IsSynchronized");
			}
		}

		/// <summary>
		/// With no handler attached the event field is null and the call is skipped.
		/// </summary>
		private void OnPropertyChanged(string property)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(property));
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Stores the given object by reference without raising an event; passing null leaves every
		/// forwarded property throwing until ContentReference is set.
		/// </summary>
		public Content(Contents contents)
		{
			this.m_contentReference = contents;
		}
	}
}
