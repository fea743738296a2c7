/*
 * Contract for one setting: MainWindow assigns Value, sometimes from OptimalValue, then calls Save
 * to apply it.
 */
namespace AntiSpy.Interfaces
{
    public interface IAntiSpyItem
    {
        bool Value { get; set; }
        bool OptimalValue { get; }
        string Displayname { get; }
        string Category { get; }
        void Load();
        void Save();
        bool IsOk { get; set; }
    }
}
