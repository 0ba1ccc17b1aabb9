// Stand-in for ShopFW.exe, the main program that Start launches; not part of the project.
using System.Windows.Forms;

namespace ShopFW
{
    static class Program
    {
        // The process stays up while the box is open, and ends when it is closed.
        static void Main()
        {
            MessageBox.Show("The ShopFW stand-in is running.", "ShopFW");
        }
    }
}
