/*
 * A delegate type the window creates for Invoke but that no part declared. It stands outside
 * MainWindow so that it does not hide Form.Show.
 */
namespace DalveLia
{
    delegate void Show();
}
