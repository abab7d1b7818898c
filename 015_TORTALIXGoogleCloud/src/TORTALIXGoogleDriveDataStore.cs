/*
 * Holds one token object for the Google API's IDataStore in memory, mirrored as a JSON string in
 * Data so the host can save and restore it. Keys are ignored, so only a single value is held.
 * Every store, delete or clear raises DataUpdated.
 */
using Google.Apis.Json;
using Google.Apis.Util.Store;
using System;
using System.Threading.Tasks;

namespace TORTALIX.GoogleCloud {
	public class TORTALIXGoogleDriveDataStore : IDataStore {
		/// <summary>
		/// Deserialized cache of Data; it is rebuilt on demand whenever it is null.
		/// </summary>
		object _TokenResponse;
		string _Data;
		
		public Task ClearAsync() {
			_TokenResponse = null;
			Data = null;
            OnDataUpdated();
			return Task.Delay(0);
		}

		public Task DeleteAsync<T>(string key) {
			_TokenResponse = null;
			Data = null;
			OnDataUpdated();
			return Task.Delay(0);
		}

		public Task<T> GetAsync<T>(string key) {
			var tcs = new TaskCompletionSource<T>();
			// For a reference type, no data gives a null result.
			if (_TokenResponse == null && Data != null) {
				_TokenResponse = NewtonsoftJsonSerializer.Instance.Deserialize<T>(Data);
			}
			tcs.SetResult((T)_TokenResponse);
			return tcs.Task;
		}
	
		public Task StoreAsync<T>(string key, T value) {
			_TokenResponse = value;
			// Setting Data clears _TokenResponse again, so the next GetAsync rebuilds the object
			// from this JSON.
			Data = NewtonsoftJsonSerializer.Instance.Serialize(value);
			OnDataUpdated();
			return Task.Delay(0);
		}

		public string Data {
			get {
				return _Data;
			}
			set {
				_Data = value;
				_TokenResponse = null;	// Clear the deserialized version
			}
		}

		protected virtual void OnDataUpdated() {
			if (DataUpdated != null) {
				DataUpdated(this, new EventArgs());
			}
		}

		public event EventHandler DataUpdated;
	}
}
