/*
 * An environment that IAmbienteExtensions.SetAmbiente fills: its kind, database and credentials.
 */
namespace MeuFrameWork.CrossCutting
{
    public interface IAmbiente
    {
        void SetTipo(string tipo);
        void SetDatabase(string database);
        void SetUsername(string username);
        void SetPassword(string password);
    }
}
