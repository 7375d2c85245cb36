/*
 * Holds one token's text and its ETokenType, either text or separator.
 */
using System;
namespace CytaRen.CompareEngine
{
    public class TokenItem
    {
        public TokenItem(string text, ETokenType mType) 
            {

                this.Text = text;
                this.Type = mType;

            }

            /// <summary>
            /// The class sets both properties only in its constructor, so a token never changes
            /// afterwards.
            /// </summary>
            public string Text
            {
                get;
                private set;

            }

            public ETokenType Type
            {
                get;
                private set;
            }
    }
}
