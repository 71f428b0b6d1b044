/*
 * Credit DAO contract, adding nothing beyond the generic Credit operations.
 */
using MySql.Data.MySqlClient;

namespace WebAppWebApi.Models
{
    public interface IDaoCredit : IDao<Credit>
    {
    }
}
