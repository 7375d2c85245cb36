using System;
using System.Collections.Generic;
using System.Linq;
using lorlavan.src.Controls;

namespace lorlavan.src.XmlComm {
    /// <summary>
    /// The user's progress from the results of CEvents: the dog-year series, the long-term items
    /// (one per month of the user's last LONG_TERM_COUNT months) and the graph of both.
    /// </summary>
    public class CProgressData {
        public const int LONG_TERM_COUNT = 10;

        private static CProgressData mInstance;
        private CProgressDataItem mDogYear;
        private CProgressDataItem[] mLongTerm = new CProgressDataItem[LONG_TERM_COUNT];
        private CDataGraphControler mDataGraphControler;

        public static CProgressData Instance() {
            return mInstance ?? (mInstance = new CProgressData());
        }

        /// <summary>
        /// Results of dog-year courses form the dog-year series; the others are split by month,
        /// k = 0 being the oldest month and LONG_TERM_COUNT - 1 the month of the newest result.
        /// Null events (a server error) load no results.
        /// </summary>
        public void Load(CEvents events) {
            List<CEvent> all = events != null ? events.Events : new List<CEvent>();
            List<CEvent> dog = all.Where(e => e.Category == CGlobDefs.ZAVVY_ITEM_DOG_YEAR).ToList();
            DateTime last = all.Count > 0 ? all.Max(e => e.Date) : DateTime.Today;
            DateTime month = new DateTime(last.Year, last.Month, 1).AddMonths(1 - LONG_TERM_COUNT);

            mDogYear = dog.Count > 0 ? new CProgressDataItem(dog[0].Course, dog) : null;

            for (int k = 0; k < LONG_TERM_COUNT; k++, month = month.AddMonths(1)) {
                mLongTerm[k] = new CProgressDataItem(month.ToString("MM/yyyy"),
                    all.Where(e => e.Category != CGlobDefs.ZAVVY_ITEM_DOG_YEAR && e.Date >= month && e.Date < month.AddMonths(1)).ToList());
            }

            mDataGraphControler = new CDataGraphControler(new List<List<double>> {
                mLongTerm.Where(i => i.Courses != null).Select(i => i.Average).ToList(),
                dog.Select(e => (double)e.Value).ToList() });
        }

        /// <summary>
        /// Null when the user has no dog-year results.
        /// </summary>
        public CProgressDataItem DogYear() {
            return mDogYear;
        }

        /// <summary>
        /// Null before Load.
        /// </summary>
        public CProgressDataItem LongTerm(int index) {
            return mLongTerm[index];
        }

        /// <summary>
        /// Null before Load.
        /// </summary>
        public CDataGraphControler DataGraphControler() {
            return mDataGraphControler;
        }
    }
}
