/*
 * Pairs an integer software id with an integer progress value and has no behavior of its own.
 */
namespace WpfTemplate.SoftBox_Core
{
    public class SaveJindu
    {
        public int Softid { get; set; }
        public int Precent { get; set; }
    }
}
