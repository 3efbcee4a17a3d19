/*
 * Common base for observable models. Each new instance gets a fresh GUID string as Id, creation
 * and update times set to the current UTC time, and an empty extra-data dictionary. These
 * properties do not raise change notifications.
 */
using System;
using System.Collections.Generic;
using MvvmHelpers;
using Xamarin.Forms;

namespace Talnodex.Sigma.Models
{
	public class BaseDataObject : ObservableObject
	{
		public BaseDataObject()
		{
			Id = Guid.NewGuid().ToString();
			CreatedAt = DateTime.UtcNow;
			UpdatedAt = DateTime.UtcNow;
            AdditionalObjects = new Dictionary<string, object>();
        }

		public string Id { get; set; }

		public DateTime CreatedAt { get; set; }

		public DateTime UpdatedAt { get; set; }

        public Dictionary<string, object> AdditionalObjects { get; set; }
	}
}
