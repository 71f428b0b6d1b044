/*
 * Maps Credit objects to the MySQL credit table with parameterized SQL, offering a blocking and an
 * awaitable form of each operation with the same SQL and mapping. Each query method asks the one
 * injected IConnection for a fresh command, which opens the shared connection if needed; commands
 * and readers are disposed per call, while the connection stays open until Dispose. Columns are
 * read by position, so the SELECT lists must keep the order id, description, date_created,
 * date_updated to match the four-argument Credit constructor.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MySql.Data.MySqlClient;

namespace WebAppWebApi.Models
{
    public class DaoCredit : IDaoCredit
    {
        /// <summary>
        /// Shared by every call on this instance and released only by Dispose.
        /// </summary>
        private IConnection _connection;

        public DaoCredit(IConnection connection)
        {
            _connection = connection;
        }

        #region IDao implementation
        //Listar creditos.
        public IEnumerable<Credit> All()
        {
            IList<Credit> creditList = new List<Credit>();

            // CreateCommand opens the connection on demand; disposing the command leaves the
            // connection open for later calls.
            using (var command = _connection.CreateCommand())
            {
                // Sorted by description with id breaking ties, e.g. two rows described "Car" come
                // back as id 3 before id 7.
                command.CommandText = "SELECT id, description, date_created, date_updated FROM credit ORDER BY description, id";

                // The reader is disposed before returning, since a MySQL connection runs no other
                // command while a reader is open on it.
                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            // Ordinals 0 to 3 follow the SELECT list; a NULL in any of these
                            // columns would throw on the typed getters.
                            creditList.Add(new Credit(reader.GetInt32(0),reader.GetString(1),reader.GetDateTime(2),reader.GetDateTime(3)));
                        }
                    }
                }
            }

            // An empty table yields an empty list, not null.
            return creditList;
        }

        //Listar Creditos de forma asincrona.
        public async Task<IEnumerable<Credit>> AllAsync()
        {
            IList<Credit> creditList = new List<Credit>();

            using (var command = _connection.CreateCommand())
            {
                command.CommandText = "SELECT id, description, date_created, date_updated FROM credit ORDER BY description, id";

                // ExecuteReaderAsync returns a DbDataReader, so the cast recovers the MySQL reader
                // type.
                using (MySqlDataReader reader = (MySqlDataReader)(await command.ExecuteReaderAsync()))
                {
                    if (reader.HasRows)
                    {
                        while (await reader.ReadAsync())
                        {
                            creditList.Add(new Credit(reader.GetInt32(0), reader.GetString(1), reader.GetDateTime(2), reader.GetDateTime(3)));
                        }
                    }
                }
            }

            return creditList;
        }

        //Crear un credito.
        public Credit Create(Credit model)
        {
            using (var command = _connection.CreateCommand())
            {
                command.CommandType = System.Data.CommandType.Text;
                command.CommandText = "INSERT INTO credit(description, date_created, date_updated) " +
                                      "VALUES(@description, @date_created, @date_updated)";

                // Values travel as parameters rather than concatenated text, so quotes in a
                // description need no escaping.
                command.Parameters.Add("@description", MySqlDbType.VarChar, 50).Value = model.Description;
                command.Parameters.Add("@date_created", MySqlDbType.Date).Value = model.DateCreated;
                command.Parameters.Add("@date_updated", MySqlDbType.Date).Value = model.DateUpdated;

                if (command.ExecuteNonQuery() > 0)
                {
                    model.Id = (int)command.LastInsertedId;
                }
            }

            // Returns the same instance it was given, now carrying the new Id.
            return model;
        }

        //Crear un credito de forma asincrona.
        public async Task<Credit> CreateAsync(Credit model)
        {
            using (var command = _connection.CreateCommand())
            {
                command.CommandType = System.Data.CommandType.Text;
                command.CommandText = "INSERT INTO credit(description, date_created, date_updated) " +
                                      "VALUES(@description, @date_created, @date_updated)";

                command.Parameters.Add("@description", MySqlDbType.VarChar, 50).Value = model.Description;
                command.Parameters.Add("@date_created", MySqlDbType.Date).Value = model.DateCreated;
                command.Parameters.Add("@date_updated", MySqlDbType.Date).Value = model.DateUpdated;

                // Same insert as Create; the caller's object is updated in place, which the
                // controller relies on to echo the new Id.
                if (await command.ExecuteNonQueryAsync() > 0)
                {
                    model.Id = (int)command.LastInsertedId;
                }
            }

            return model;
        }

        //Eliminar credito.
        public bool Delete(params object[] keys)
        {
            bool deleted = false;

            using (var command = _connection.CreateCommand())
            {
                command.CommandText = "DELETE FROM credit WHERE id=@id";
                // Only the first key is used; extra keys are ignored and an empty keys array
                // throws IndexOutOfRangeException.
                command.Parameters.Add("@id", MySqlDbType.Int32).Value = keys[0];

                // True when at least one row matched the id, false for an id with no row.
                deleted = command.ExecuteNonQuery() > 0;
            }

            return deleted;
        }

        //Eliminar credito de forma asincrona.
        public async Task<bool> DeleteAsync(params object[] keys)
        {
            bool deleted = false;

            using (var command = _connection.CreateCommand())
            {
                command.CommandText = "DELETE FROM credit WHERE id=@id";
                // Same single-key rule as Delete.
                command.Parameters.Add("@id", MySqlDbType.Int32).Value = keys[0];

                deleted = await command.ExecuteNonQueryAsync() > 0;
            }

            return deleted;
        }

        public void Dispose()
        {
            // Releases the shared connection used by all earlier calls.
            _connection.Dispose();
        }

        //Buscar un credito.
        public Credit Find(params object[] keys)
        {
            // Stays null when no row has the id, and callers receive that null as-is.
            Credit credit = null;

            using (var command = _connection.CreateCommand())
            {
                command.CommandText = "SELECT id, description, date_created, date_updated FROM credit WHERE id=@id";
                command.Parameters.Add("@id", MySqlDbType.Int32).Value = keys[0];

                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        // Only the first matching row is read.
                        reader.Read();
                        credit = new Credit(reader.GetInt32(0), reader.GetString(1), reader.GetDateTime(2), reader.GetDateTime(3));
                    }
                }
            }

            return credit;
        }

        //Buscar un credito de forma asincrona.
        public async Task<Credit> FindAsync(params object[] keys)
        {
            Credit credit = null;

            using (var command = _connection.CreateCommand())
            {
                // Same single-row lookup as Find, with awaited reads.
                command.CommandText = "SELECT id, description, date_created, date_updated FROM credit WHERE id=@id";
                command.Parameters.Add("@id", MySqlDbType.Int32).Value = keys[0];

                using (MySqlDataReader reader = (MySqlDataReader)(await command.ExecuteReaderAsync()))
                {
                    if (reader.HasRows)
                    {
                        await reader.ReadAsync();
                        credit = new Credit(reader.GetInt32(0), reader.GetString(1), reader.GetDateTime(2), reader.GetDateTime(3));
                    }
                }
            }

            return credit;
        }

        //Actualizar créditos.
        public Credit Update(Credit model)
        {
            using (var command = _connection.CreateCommand())
            {
                command.CommandType = System.Data.CommandType.Text;
                // IFNULL keeps the stored date_created when @date_created is NULL, so an update
                // without a creation date leaves that column untouched.
                command.CommandText = "UPDATE credit SET description=@description," +
                                                        "date_created=IFNULL(@date_created, date_created)," +
                                                        "date_updated=@date_updated "+
                                                        "WHERE id=@id";

                command.Parameters.Add("@description", MySqlDbType.VarChar, 50).Value = model.Description;
                // A DateCreated left at DateTime.MinValue is sent as NULL, e.g. a PUT body without
                // dateCreated keeps the stored value, while any other value overwrites it.
                command.Parameters.Add("@date_created", MySqlDbType.Date).Value = model.DateCreated == default(DateTime) ? (object)DBNull.Value : model.DateCreated;
                // date_updated is written in every case; the controller's Put fills it with the
                // current time when the client omits it.
                command.Parameters.Add("@date_updated", MySqlDbType.Date).Value = model.DateUpdated;
                command.Parameters.Add("@id", MySqlDbType.Int32).Value = model.Id;

                // The affected-row count is discarded, so an unknown id is not reported and the
                // model comes back unchanged.
                command.ExecuteNonQuery();
            }

            return model;
        }

        //Actualizar créditos de forma asincrona.
        public async Task<Credit> UpdateAsync(Credit model)
        {
            using (var command = _connection.CreateCommand())
            {
                command.CommandType = System.Data.CommandType.Text;
                command.CommandText = "UPDATE credit SET description=@description," +
                                                        "date_created=IFNULL(@date_created, date_created)," +
                                                        "date_updated=@date_updated " +
                                                        "WHERE id=@id";

                command.Parameters.Add("@description", MySqlDbType.VarChar, 50).Value = model.Description;
                command.Parameters.Add("@date_created", MySqlDbType.Date).Value = model.DateCreated == default(DateTime) ? (object)DBNull.Value : model.DateCreated;
                command.Parameters.Add("@date_updated", MySqlDbType.Date).Value = model.DateUpdated;
                command.Parameters.Add("@id", MySqlDbType.Int32).Value = model.Id;

                // Same statement as Update; the caller's object is returned whether or not a row
                // matched.
                await command.ExecuteNonQueryAsync();
            }

            return model;
        }
        #endregion
    }
}
