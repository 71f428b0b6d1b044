/*
 * Contract for a disposable MySQL connection holder that opens it and creates commands.
 */
using System;
using MySql.Data.MySqlClient;

namespace WebAppWebApi.Models
{
    public interface IConnection : IDisposable
    {
        MySqlConnection Open();
        MySqlConnection GetConnection();
        MySqlCommand CreateCommand();
        void Close();
    }
}
