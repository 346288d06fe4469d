/*
 * Kinds of JSON part with the tokens that open and close them: a list, an object, a quoted text
 * (a name or a string value) and the value that follows a colon up to the next comma.
 */
namespace MeuFrameWork.CrossCutting
{
    public enum JsonParteEnum
    {
        [JsonParte("[(.*?)]")]
        Lst,

        [JsonParte("{(.*?)}")]
        Obj,

        [JsonParte("\"(.*?)\"")]
        Atr,

        [JsonParte(":(.*?),")]
        Val
    }
}
