// Stand-in for the JsonFlatFileDataStore package (not served here), as far as Data/BillRepostitory
// and DepositRepostitory call it. A DataStore is one JSON file holding an object whose properties are
// the collections: {"bills":[...]}. Every insert or replace writes the whole file back at once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace JsonFlatFileDataStore
{
    public interface IDataStore
    {
        IDocumentCollection<T> GetCollection<T>(string name);
    }

    public interface IDocumentCollection<T>
    {
        int Count { get; }

        /// <summary>A snapshot of the collection's items as they are in the file now.</summary>
        IEnumerable<T> AsQueryable();

        Task<bool> InsertOneAsync(T item);

        /// <summary>Replaces the first item that matches; with upsert an unmatched item is inserted.</summary>
        Task<bool> ReplaceOneAsync(Predicate<T> filter, T item, bool upsert = false);
    }

    public class DataStore : IDataStore, IDisposable
    {
        private static readonly object Brava = new object();
        private readonly string _putanja;
        private readonly bool _reload;
        private readonly JsonSerializer _serializer;
        private JObject _sadrzaj;

        /// <summary>
        /// keyProperty is ignored in this stub, unlike the library, where it names the items' id
        /// field.
        /// </summary>
        public DataStore(string path, bool keyNameLowerCamelCase = true, string keyProperty = null, bool reloadBeforeGetCollection = false)
        {
            _putanja = path;
            _reload = reloadBeforeGetCollection;
            var podesavanja = new JsonSerializerSettings();
            if (keyNameLowerCamelCase)
                podesavanja.ContractResolver = new CamelCasePropertyNamesContractResolver();
            _serializer = JsonSerializer.Create(podesavanja);
            Ucitaj();
        }

        private void Ucitaj()
        {
            lock (Brava)
            {
                _sadrzaj = File.Exists(_putanja) && new FileInfo(_putanja).Length > 0
                    ? JObject.Parse(File.ReadAllText(_putanja))
                    : new JObject();
            }
        }

        private void Snimi()
        {
            var folder = Path.GetDirectoryName(Path.GetFullPath(_putanja));
            if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);
            File.WriteAllText(_putanja, _sadrzaj.ToString(Formatting.Indented));
        }

        /// <summary>Every change is already in the file, so there is nothing left to write.</summary>
        public void Dispose()
        {
        }

        public IDocumentCollection<T> GetCollection<T>(string name)
        {
            if (_reload) Ucitaj();
            return new Kolekcija<T>(this, name);
        }

        private sealed class Kolekcija<T> : IDocumentCollection<T>
        {
            private readonly DataStore _store;
            private readonly string _ime;

            public Kolekcija(DataStore store, string ime)
            {
                _store = store;
                _ime = ime;
            }

            private JArray Niz
            {
                get
                {
                    if (!(_store._sadrzaj[_ime] is JArray niz))
                    {
                        niz = new JArray();
                        _store._sadrzaj[_ime] = niz;
                    }
                    return niz;
                }
            }

            public int Count
            {
                get { lock (Brava) return Niz.Count; }
            }

            public IEnumerable<T> AsQueryable()
            {
                lock (Brava) return Niz.Select(x => x.ToObject<T>(_store._serializer)).ToList();
            }

            public Task<bool> InsertOneAsync(T item)
            {
                lock (Brava)
                {
                    Niz.Add(JToken.FromObject(item, _store._serializer));
                    _store.Snimi();
                }
                return Task.FromResult(true);
            }

            public Task<bool> ReplaceOneAsync(Predicate<T> filter, T item, bool upsert = false)
            {
                lock (Brava)
                {
                    var niz = Niz;
                    for (int i = 0; i < niz.Count; i++)
                    {
                        if (filter(niz[i].ToObject<T>(_store._serializer)))
                        {
                            niz[i] = JToken.FromObject(item, _store._serializer);
                            _store.Snimi();
                            return Task.FromResult(true);
                        }
                    }
                    if (!upsert) return Task.FromResult(false);
                    niz.Add(JToken.FromObject(item, _store._serializer));
                    _store.Snimi();
                }
                return Task.FromResult(true);
            }
        }
    }
}
