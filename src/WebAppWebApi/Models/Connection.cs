/*
 * Owns one MySqlConnection per instance, built from the CreditDb connection string and opened on
 * first use. Open, GetConnection and CreateCommand all use that same connection, opening it when
 * its state is Closed; Close and Dispose shut and release it.
 */
using MySql.Data.MySqlClient;

namespace WebAppWebApi.Models
{
    public class Connection : IConnection
    {
        private MySqlConnection _con;
        /// <summary>
        /// Read when the object is built; a missing CreditDb entry makes the indexer return null
        /// and this line throw NullReferenceException.
        /// </summary>
        private string _connString = System.Configuration.ConfigurationManager.ConnectionStrings["CreditDb"].ConnectionString;

        public Connection()
        {

        }

        #region IConnection implementation
        public void Close()
        {
            Dispose();
        }

        public MySqlCommand CreateCommand()
        {
            Open();
            return _con.CreateCommand();
        }

        public void Dispose()
        {
            if (_con != null)
            {
                if (_con.State == System.Data.ConnectionState.Open)
                {
                    _con.Close();
                }
                _con.Dispose();
            }
        }

        public MySqlConnection GetConnection()
        {
            return Open();
        }

        public MySqlConnection Open()
        {
            if (_con == null)
            {
                _con = CreateConnection();
            }

            // Only a Closed connection is opened, so repeated calls reuse an already open one
            // without reconnecting.
            if (_con.State == System.Data.ConnectionState.Closed)
            {
                _con.Open();
            }

            return _con;
        }
        #endregion

        #region Private Methods
        private MySqlConnection CreateConnection()
        {
            return new MySqlConnection(_connString);
        }
        #endregion
    }
}
