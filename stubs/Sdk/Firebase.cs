// Stand-in for the Firebase Realtime Database SDK and its server: a database kept in memory, a
// value at each path, so that what the game writes can be read back.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Firebase.Database
{
    public class FirebaseDatabase
    {
        internal readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static FirebaseDatabase DefaultInstance { get; } = new FirebaseDatabase();

        public DatabaseReference RootReference => new DatabaseReference(this, "");
    }

    public class DatabaseReference
    {
        private readonly FirebaseDatabase database;
        private readonly string path;

        internal DatabaseReference(FirebaseDatabase database, string path)
        {
            this.database = database;
            this.path = path;
        }

        public DatabaseReference Child(string pathString)
        {
            return new DatabaseReference(database, path.Length == 0 ? pathString : path + "/" + pathString);
        }

        public Task SetValueAsync(object value)
        {
            database.values[path] = value;
            return Task.CompletedTask;
        }

        public Task<DataSnapshot> GetValueAsync()
        {
            database.values.TryGetValue(path, out object value);
            return Task.FromResult(new DataSnapshot(value));
        }
    }

    public class DataSnapshot
    {
        internal DataSnapshot(object value)
        {
            Value = value;
        }

        public object Value { get; }
    }
}
