namespace Zenbedor.UI
{
    public interface IContext { }
}
