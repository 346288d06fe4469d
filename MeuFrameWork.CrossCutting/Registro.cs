/*
 * Holds one data row as named column values and turns rows into typed objects. Registro stores
 * values under lower-cased names, so lookups ignore case. Its typed getters convert values through
 * TypeExtensions and return a default when a column is missing. RegistroExtensions builds one
 * object per row by matching each public property of the target type to the column with the same
 * name.
 */
using System.Collections.Generic;

namespace MeuFrameWork.CrossCutting
{
    public class Registro
    {
        /// <summary>
        /// Keys are always stored lower-cased, and every method lowers the name before using it.
        /// </summary>
        private Dictionary<string, object> _values = new Dictionary<string, object>();

        /// <summary> Coloca/sobrepoe uma coluna </summary>
        public void PutValue(string name, object value)
        {
            // Writing the same name twice, in any letter case, replaces the earlier value.
            _values[name.ToLower()] = value;
        }
        /// <summary> Pega uma coluna </summary>
        public object GetValue(string name)
        {
            return _values.ContainsKey(name.ToLower())
                        ? _values[name.ToLower()]
                        : null;
        }
        /// <summary> Apaga uma coluna </summary>
        public void RemValue(string name)
        {
            if (_values.ContainsKey(name.ToLower()))
                _values.Remove(name.ToLower());
        }

        /// <summary> Pega uma coluna como boleano </summary>
        public bool GetBool(string name)
        {
            var valor = GetValue(name);
            // A missing column and a null value both give false; for example, GetBool("Ativo")
            // reads the column stored as "ativo".
            return valor == null ? false : BooleanUtil.StrToBool(TypeExtensions.ToStr(valor));
        }
        /// <summary> Pega uma coluna como date </summary>
        public System.DateTime GetDate(string name)
        {
            var valor = GetValue(name);
            // A missing value gives new DateTime(), which is DateTime.MinValue, rather than null.
            return valor == null ? new System.DateTime() : TypeExtensions.ToDate(valor);
        }
        /// <summary> Pega uma coluna como int </summary>
        public int GetInt(string name)
        {
            var valor = GetValue(name);
            // A missing or null value gives 0, so a stored zero and an absent column look the
            // same; GetReal behaves the same way.
            return valor == null ? 0 : TypeExtensions.ToInt(valor);
        }
        /// <summary> Pega uma coluna como real </summary>
        public double GetReal(string name)
        {
            var valor = GetValue(name);
            return valor == null ? 0 : TypeExtensions.ToReal(valor);
        }
        /// <summary> Pega uma coluna como string </summary>
        public string GetStr(string name)
        {
            var valor = GetValue(name);
            // Unlike the other typed getters, a missing column gives null here.
            return valor == null ? null : TypeExtensions.ToStr(valor);
        }
    }

    public class ListOfRegistro : List<Registro>
    {

    }

    public static class RegistroExtensions
    {
        public static System.Collections.Generic.IList<T> GetList<T>(this List<Registro> listaDeRegistro)
        {
            var retorno = new System.Collections.Generic.List<T>();
            foreach (Registro registro in listaDeRegistro)
            {
                // Each row becomes a new T, in list order.
                retorno.Add(registro.GetItem<T>());
            }
            return retorno;
        }

        public static T GetItem<T>(this Registro registro)
        {
            // T needs a public parameterless constructor.
            var item = System.Activator.CreateInstance<T>();
            var propriedades = typeof(T).GetProperties();
            foreach (System.Reflection.PropertyInfo prop in propriedades)
            {
                // Every public property with a setter is assigned, so a property with no matching
                // column gets the default from the typed getters.
                var valor = registro.GetValue(prop);
                if (prop.CanWrite) prop.SetValue(item, valor);
            }
            return item;
        }

        public static object GetValue(this Registro registro, System.Reflection.PropertyInfo prop)
        {
            // The property type picks the getter through DataTypeExtensions.GetDataType; for
            // example, an int property Idade is read from column "idade" with GetInt.
            var type = DataTypeExtensions.GetDataType(prop.PropertyType);

            switch(type.ElementType)
            {
                case DataTypeEnum.Bool:
                    return registro.GetBool(prop.Name);
                case DataTypeEnum.Date:
                    return registro.GetDate(prop.Name);
                case DataTypeEnum.Int:
                    return registro.GetInt(prop.Name);
                case DataTypeEnum.Real:
                    return registro.GetReal(prop.Name);
                case DataTypeEnum.Str:
                    return registro.GetStr(prop.Name);
                // Properties whose type is none of these five kinds get null.
                default:
                    return null;
            }
        }
    }
}
