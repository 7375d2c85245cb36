/*
 * Holds a result: the words to practise with a flag for each, the error and keystroke counts, and
 * whether the run finished. The date is never set and stays at its default value.
 */
using System;
using System.Collections.Generic;
using lorlavan.src.XmlComm;

namespace lorlavan.src.Engine {
    public class CResult {
        protected Dictionary<string, bool> mWordsToPractice; // unsorted
        protected int mErrors;
        protected int mKeyStrokes;
        protected DateTime mDateTime;
        protected bool mFinished;

        public CResult(Dictionary<string, bool> wordsToPractice, int errors, int keyStrokes, bool finished) {
            this.mWordsToPractice = wordsToPractice;
            this.mErrors = errors;
            this.mKeyStrokes = keyStrokes;
            this.mFinished = finished;
        }
    }
}
