/*
 * Contract for an export engine: run an export, supply the cross-break source tree, and read or
 * write a settings string.
 */
namespace Teldetix.Ntable.Export {
    public interface IExportEngine
    {
        void DoExport(ExportParameters parameters, TablesAndQuestions tablesAndQuestions, Registry[] registries, PrintOptionsSkeleton printOptions);
        SourceItem GetCrossBreakStructure();
        string ReadDataFromSettings();
        void WriteDataToSettings(string data);
        ILangResource LangResource { get; }
    }
}
