namespace Hockey_Legacy_2.Model
{
    public interface IFileLoader
    {

        string Path();

    }
}
