/*
 * Holds the settings of one environment: its kind, database and credentials, each written through
 * its own setter and exposed through getter-only properties. Every new instance passes itself to
 * IAmbienteExtensions.SetAmbiente.
 */
namespace MeuFrameWork.CrossCutting
{
    public class Ambiente : IAmbiente, System.IDisposable
    {
        public string Tipo      { get; private set; }
        public string Database  { get; private set; }
        public string Username  { get; private set; }
        public string Password  { get; private set; }

        public Ambiente() { IAmbienteExtensions.SetAmbiente(this); }
        public void SetTipo(string tipo) { Tipo = tipo; }
        public void SetDatabase(string database) { Database = database; }
        public void SetUsername(string username) { Username = username; }
        public void SetPassword(string password) { Password = password; }
        /// <summary>
        /// Nothing is released here; disposing only suppresses finalization, and overrides can add
        /// cleanup.
        /// </summary>
        public virtual void Dispose() { System.GC.SuppressFinalize(this); }
    }
}
