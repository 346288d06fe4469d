/*
 * Marks the items that ProcessoUtil schedules.
 */
namespace MeuFrameWork.CrossCutting
{
    public interface IProcessarModel
    {
    }
}
