/*
 * Carries parameters as a step value plus one of two payloads: either a single selected
 * MatrixItemOfTree, or an alternative name together with a list of matrix items.
 */
using System.Collections.Generic;
using yaanp.Models;

namespace yaanp.DataStructures
{
    public partial class ThreadParaForSensitive
    {
        public int StepOfSensitive { get; set; }
        public MatrixItemOfTree SelectedItem { get; set; }
        public string SelectedAlternative { get; set; }
        public List<MatrixItemOfTree> MatrixItems { get; set; }

        /// <summary>
        /// This overload leaves SelectedAlternative and MatrixItems null.
        /// </summary>
        public ThreadParaForSensitive(int stepOfSensitive, MatrixItemOfTree selectedItem)
        {
            StepOfSensitive = stepOfSensitive;
            SelectedItem = selectedItem;
        }

        /// <summary>
        /// This overload leaves SelectedItem null, and it keeps the caller's list by reference
        /// rather than copying it.
        /// </summary>
        public ThreadParaForSensitive(int stepOfSensitive, string selectedAlternative, List<MatrixItemOfTree> matrixItems)
        {
            StepOfSensitive = stepOfSensitive;
            SelectedAlternative = selectedAlternative;
            MatrixItems = matrixItems;
        }
    }
}
