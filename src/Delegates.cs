/*
 * Delegate types the window creates for Invoke but that no part declared. Show stands outside
 * MainWindow so that it does not hide Form.Show.
 */
namespace DalveLia
{
    delegate void Show();

    public partial class MainWindow
    {
        delegate void UpdateTabs_Callback(int intSelTabNum);
    }
}
