/*
 * Opens a SQL Server connection from a server, database, user and password, and returns it already
 * open. The caller owns the connection and must close it.
 */
using System;
using System.Data.SqlClient;

namespace RocketHelp.Connection
{
    public class Connection
    {
        public static SqlConnection GetConnection(string servidor, string banco, string usuario, string senha)
        {
            SqlConnection conX = new SqlConnection();
            SqlConnectionStringBuilder conStr = new SqlConnectionStringBuilder();
            try
            {
               
                conStr.DataSource = servidor;
                conStr.InitialCatalog = banco;
                conStr.UserID = usuario;
                conStr.Password = senha;
                // Keeps the password inside ConnectionString after Open. Without this,
                // SqlConnection would strip it from that property.
                conStr.PersistSecurityInfo = true;

                conX.ConnectionString = conStr.ToString();
                conX.Open();

                return conX;
            }
            catch (Exception ex)
            {
                // Any failure, such as a wrong server or a rejected login, is rethrown as one
                // Exception whose message ends with '#' and the driver's own message.
                throw new Exception("Erro ao se conectar com o banco de dados, verifique se a base de dados informada esta correta#" + ex.Message);
            }
        }
    }
}
