/*
 * States of an item in ProcessoUtil; NaoIniciado is first, so a new item counts as pending.
 */
namespace MeuFrameWork.CrossCutting
{
    public enum ProcessarTipo
    {
        NaoIniciado,
        Iniciado,
        Finalizado
    }
}
