/*
 * Keeps wizard expressions both in a list and in a dictionary keyed by ExpressionId, so an
 * expression can be found by id without scanning. Add and Remove change the map first and touch
 * the list only when the map accepted the change, which keeps the two in step. The binary form is
 * a count, then each expression, then the last id used.
 */
using System.Collections.Generic;
using System.IO;

namespace ElleLix.Visualization.WizardOptions
{
    /// <summary>
    /// Summary description for aaWizardExpressionManager.
    /// </summary>
    public class aaWizardExpressionList : List<aaWizardExpression>, System.IDisposable
    {
        #region DATA_MEMBERS

        /// <summary>
        /// Mirror of the list keyed by id. After Dispose it is null: AddToMap and RemoveFromMap
        /// then refuse every call and GetWizardExpression returns null, until the ExpressionMap
        /// getter recreates it.
        /// </summary>
        private Dictionary<int, aaWizardExpression> expressionMap = null;
        /// <summary>
        /// Highest id handed out so far. Callers set it through LastExpressionId, and Load replaces
        /// it with the stored value.
        /// </summary>
        int lastExpressionId = 0;

        #endregion //DATA_MEMBERS

        #region CONSTRUCTOR_DESTRUCTOR

        public aaWizardExpressionList() : base()
        {
            expressionMap = new Dictionary<int, aaWizardExpression>();
        }

        ~aaWizardExpressionList()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only the disposing path clears anything; the finalizer's call with false leaves both
            // collections alone.
            if (disposing)
            {
                Clear();
                if (expressionMap != null)
                {
                    expressionMap.Clear();
                    expressionMap = null;
                }
            }
        }

        #endregion //CONSTRUCTOR_DESTRUCTOR

        #region METHODS

        public Dictionary<int, aaWizardExpression> ExpressionMap
        {
            get
            {
                if (expressionMap == null)
                {
                    expressionMap = new Dictionary<int, aaWizardExpression>();
                }
                return expressionMap;
            }
        }
        /// <summary>
        /// This hides List.Add rather than overriding it, so the map is kept in step only when the
        /// call is made through this type. A null expression, or one whose id is already present,
        /// is silently ignored.
        /// </summary>
        public new void Add(aaWizardExpression expression)
        {
            if (AddToMap(expression))
            {
                base.Add(expression);
            }
        }
        private bool AddToMap(aaWizardExpression wizardExpression)
        {
            bool retVal = false;

            if ((wizardExpression != null) &&
                (expressionMap != null) &&
                (!expressionMap.ContainsKey(wizardExpression.ExpressionId)))
            {
                expressionMap.Add(wizardExpression.ExpressionId, wizardExpression);
                retVal = true;
            }
            return retVal;
        }
        public int LastExpressionId
        {
            get
            {
                return lastExpressionId;
            }
            set
            {
                lastExpressionId = value;
            }
        }

        /// <summary>
        /// The list entry is removed only when the expression's id is found in the map.
        /// </summary>
        public new void Remove(aaWizardExpression wizardExpression)
        {
            if (RemoveFromMap(wizardExpression))
            {
                base.Remove(wizardExpression);
            }
        }
        private bool RemoveFromMap(aaWizardExpression wizardExpression)
        {
            bool retVal = false;

            if ((wizardExpression != null) &&
                (expressionMap != null) &&
                (expressionMap.ContainsKey(wizardExpression.ExpressionId)))
            {

                expressionMap.Remove(wizardExpression.ExpressionId);
                retVal = true;
            }
            return retVal;
        }
        #endregion //METHODS

        #region WIZARD_EXPRESSION_RELATED_FUNCTIONS

        /// <summary>
        /// Returns null for an unknown id, and also after Dispose.
        /// </summary>
        public aaWizardExpression GetWizardExpression(int expressionId)
        {
            aaWizardExpression wizardExpression = null;
            if (expressionMap != null)
            {
                expressionMap.TryGetValue(expressionId, out wizardExpression);
            }

            return wizardExpression;
        }

        #endregion //WIZARD_EXPRESSION_RELATED_FUNCTIONS

        #region LOAD_SAVE

        public void Load(BinaryReader reader, int version)
        {
            LoadLatestVersion(reader, version);
        }

        public void Save(BinaryWriter writer)
        {
            if (writer != null)
            {
                // Writes from the map rather than the list, so each id appears once, in the map's
                // enumeration order, followed by the last id.
                writer.Write(expressionMap.Count);
                foreach (KeyValuePair<int, aaWizardExpression> pair in expressionMap)
                {
                    pair.Value.Save(writer);
                }
                writer.Write(lastExpressionId);
            }
        }
        #endregion //LOAD_SAVE

        private void LoadLatestVersion(BinaryReader reader, int version)
        {
            int nCount = reader.ReadInt32();
            for (int i = 0; i < nCount; i++)
            {
                // The id given here is temporary, since Load overwrites it with the stored id. Any
                // expression whose stored id is already present is dropped by Add. After the loop,
                // the stored last id replaces the counter that was advanced here.
                aaWizardExpression wizardExpression = new aaWizardExpression(++lastExpressionId);
                wizardExpression.Load(reader, version);
                Add(wizardExpression);
            }
            lastExpressionId = reader.ReadInt32();
        }
    }
}
