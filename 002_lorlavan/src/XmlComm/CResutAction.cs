/*
 * A result action that writes an exercise's outcome into the Exercise table through CDBTools. Its
 * constructors take the exercise type, exercise number, following exercise and report text, and
 * optionally a list of result items and a bit index. Send updates the result, nthresult and
 * results columns of the row for the current profile and instance. The results column comes from
 * pResults, which is built from the item list.
 */
using System;
using System.Collections.Generic;

using lorlavan.src.Engine;
using lorlavan.src;
using lorlavan.src.Controls;

namespace lorlavan.src.XmlComm {
    public class CResutAction : IActionSender {
        protected int mExerciseType;
        protected int mExercise;
        protected int mNextExercise;
        private bool mFinishedOK;
        private bool mSetNthBit;
        private int mNthBit;
        protected String mReport;
        protected List<CResultItem> mResultItems = null;
        private string mResultsText;

        /// <summary>
        /// Concatenates "name ; value;" for each item, with brackets in names turned into
        /// parentheses. For example, items (Speed[cpm], 120) and (Errors, 3) give "Speed(cpm) ;
        /// 120;Errors ; 3;". The result is null when the list is null or empty, and the setter
        /// discards its value.
        /// </summary>
        protected string pResults {
            get {
                String results = null;
                for (int i = 0; this.mResultItems != null && i < this.mResultItems.Count; i++) {
                    if (results == null) results = "";
                    results += this.GetDBString(this.mResultItems[i].pName) + " ; " + this.mResultItems[i].pValue.ToString() + ";";
                }
                return results;
            }
            set{

            }
        }

        protected string GetDBString(string resItemString) {
            resItemString = resItemString.Replace("[", "(");
            resItemString = resItemString.Replace("]", ")"); 
            return resItemString;
        }


        /// <summary>
        /// For the TEXT exercise, the answer comes from the report and is true only when it equals
        /// "OK" exactly. For other exercises, it is whatever the setter last stored, false by
        /// default.
        /// </summary>
        protected bool pFinishedOK {
            get {
                if (LorlaVan.mCurrentExercise == (int) Utils.EXERCISE.TEXT) {
                    if (this.mReport == "OK") {
                        return true;
                    }
                    else {
                        return false;
                    }
                } else {
                    return this.mFinishedOK;
                }
            }
            set {
                this.mFinishedOK = value;
            }
        }

        public CResutAction(int exerciseType, int exercise, int nextExercise, String report) {
            this.mExerciseType = exerciseType;
            this.mExercise = exercise;
            this.mNextExercise = nextExercise;
            this.mReport = report;
        }

        public CResutAction(int exerciseType, int exercise, int nextExercise, List<CResultItem> resultsItems, String report) {
            this.mExerciseType = exerciseType;
            this.mExercise = exercise;
            this.mNextExercise = nextExercise;
            this.mReport = report;
            this.mResultItems = resultsItems;
            
        }

        /// <summary>
        /// Only this constructor sets mSetNthBit, so only it makes Send write a bit value instead
        /// of "1".
        /// </summary>
        public CResutAction(int exerciseType, int exercise, int nextExercise, List<CResultItem> resultsItems, int nthBit, String report) {
            this.mExerciseType = exerciseType;
            this.mExercise = exercise;
            this.mNextExercise = nextExercise;
            this.mReport = report;
            this.mResultItems = resultsItems;
            this.mNthBit = nthBit;
            this.mSetNthBit = true;
        }

        protected void AddResultItems(Action action) {
            // Needs a list from a constructor that took one. The result is stored as its absolute
            // value, so a result of -5 is added as 5.
            this.mResultItems.Add(new CResultItem(action, Math.Abs(action.mResult), action.mTmpl.mKeyPress));
        }

        /// <summary>
        /// Worked example: with nthBit 3, nthresult becomes 1 &lt;&lt; 3 = 8, written as "8"; the
        /// same shift with nthBit 0 gives "1".
        /// </summary>
        public void Send() {
            // Updates only the row that matches the exercise type, exercise number, profile and
            // instance. nthresult is the requested nth bit when one was given, else "1".
            CDBTools.Get().Update("Exercise", new string[] { "result", "nthresult", "results" }, new string[] { this.mReport, this.mSetNthBit ? (1 << this.mNthBit).ToString() : "1", this.pResults }
                , "exType='" + this.mExerciseType + "' AND exNumber='" + this.mExercise + "' AND profileID='" + LorlaVan.mActualProfile.ProfileID.ToString() + "' AND instanceID='" + LorlaVan.mActualProfile.mInstanceID.ToString() + "'");
        }
    }
}
