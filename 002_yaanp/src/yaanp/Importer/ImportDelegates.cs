/*
 * Callback signatures for an import: one reports text with a progress number, and one delivers the
 * final errors, file names and models.
 */
using System.Collections.Generic;
using FuzzyComprehensiveEvaluation.Model;

namespace yaanp.Importer {
    public delegate void ImportFceEndInvokeDelegate(List<string> errMsgs, List<string> errorFileNames, List<string> readFileNames, List<FCEModel> modelsToMerge, bool isFceWithoutAhp);

    public delegate void ImportFceProgressDelegate(string text, int progressValue);
}
