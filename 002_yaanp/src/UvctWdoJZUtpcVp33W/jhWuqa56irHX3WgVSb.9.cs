/*
 * Wraps single ArrayList and Hashtable operations in static, non-inlined helpers that take their
 * collection as object and cast it on each call. It pairs them with an enumerator that walks an
 * ArrayList of DictionaryEntry values by index, and it declares a plain holder of fields. The
 * enumerator keeps its position in one int and reads the list's count again on every check, so its
 * bounds follow the list as it is at that moment rather than as it was when the walk began. The
 * holder has no methods here, and none of its fields has an initializer.
 */
using Caliburn.Micro;
using System;
using System.Linq;

namespace UvctWdoJZUtpcVp33W
{
    internal sealed partial class jhWuqa56irHX3WgVSb
    {
        internal sealed partial class wF8dORY3RgL5XdooIB : System.Collections.IDictionary, System.Collections.ICollection, System.Collections.IEnumerable
        {
            /// <summary>
            /// Casts e to ArrayList and returns its Count. A non-ArrayList argument throws
            /// InvalidCastException, and a null one throws NullReferenceException; each casting
            /// helper in this class behaves this way.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static int aBAc63ZaXjRk14tp92d(object e)
            {
                return ((System.Collections.ArrayList)e).Count;
            }

            /// <summary>
            /// Returns a constant true with no side effects. NoInlining keeps each call a real
            /// call.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool wb1OLKZ3utiW4LLJoMG() { return true; }

            /// <summary>
            /// Returns a constant false with no side effects.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool F5aLiOZAhcsrd1KaULT() { return false; }

            /// <summary>
            /// Reads the element at index o. An o below zero, or at or past Count, makes ArrayList
            /// throw ArgumentOutOfRangeException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object kkDQM4Zw15betONC0An(object e, int o)
            {
                return ((System.Collections.ArrayList)e)[o];
            }

            /// <summary>
            /// Passes e straight to ol99ukmDA on btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9 and returns
            /// its result unchanged, with no checks of its own.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object HOXan0ZCtKJNmxoxLhP(int e)
            {
                return btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(e);
            }

            /// <summary>
            /// Replaces the element at o with s. Unlike Add, this cannot grow the list, so o must
            /// already lie in 0 to Count-1.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void GFoO3lZs1dEClkSofqI(object e, int o, object s)
            {
                ((System.Collections.ArrayList)e)[o] = s;
            }

            /// <summary>
            /// Stores s under key o and overwrites any value already there. A duplicate key is
            /// therefore not an error here, as it is in txIH8ZZ8qR8WmvbxjD3. A null key throws
            /// ArgumentNullException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void Du5wbXZFNsdsgNOv2LK(object e, object o, object s)
            {
                ((System.Collections.Hashtable)e)[o] = s;
            }

            /// <summary>
            /// Returns null for an absent key, so a stored null and a missing key look the same.
            /// Bg1SDsZdpLVLN6pwvdh tells them apart.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object oyBt4mZ0927S4DPgvpj(object e, object o)
            {
                return ((System.Collections.Hashtable)e)[o];
            }

            /// <summary>
            /// Tests keys only, not values.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool Bg1SDsZdpLVLN6pwvdh(object e, object o)
            {
                return ((System.Collections.Hashtable)e).Contains(o);
            }

            /// <summary>
            /// Appends o and returns the index it landed at, which equals Count before the call;
            /// adding to a list of 3 items returns 3.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static int yqnqEBZRBGbec4mvfc9(object e, object o)
            {
                return ((System.Collections.ArrayList)e).Add(o);
            }

            /// <summary>
            /// Adds a new key. A key already present throws ArgumentException, and a null key
            /// throws ArgumentNullException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void txIH8ZZ8qR8WmvbxjD3(object e, object o, object s)
            {
                ((System.Collections.Hashtable)e).Add(o, s);
            }

            /// <summary>
            /// Removes every key, and Count drops to zero.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void kAbkGiZNUcaPV1CN9MJ(object e)
            {
                ((System.Collections.Hashtable)e).Clear();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void AaBIKBZMRn95V1ttdwV(object e)
            {
                ((System.Collections.ArrayList)e).Clear();
            }

            /// <summary>
            /// Copies the table's entries into array o as DictionaryEntry values, starting at index
            /// s. The array needs room for Count items from s onward, or ArgumentException is
            /// thrown.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void Jaeic2ZP4QjYxQkVTlr(object e, object o, int s)
            {
                ((System.Collections.Hashtable)e).CopyTo((System.Array)o, s);
            }

            /// <summary>
            /// Inserts s at o and shifts later items up by one. o may equal Count, which appends:
            /// inserting at 2 into [a, b] gives [a, b, s].
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void MWFoxgZxQioggOQJw08(object e, int o, object s)
            {
                ((System.Collections.ArrayList)e).Insert(o, s);
            }

            /// <summary>
            /// Removes key o. An absent key is ignored without error.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void GlV5eQZhLfymrrXYMtn(object e, object o)
            {
                ((System.Collections.Hashtable)e).Remove(o);
            }

            /// <summary>
            /// Removes the item at o and shifts later items down by one, so every index after o
            /// drops by one. o must lie in 0 to Count-1.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void gcb2aOZuysQtJrZmGv5(object e, int o)
            {
                ((System.Collections.ArrayList)e).RemoveAt(o);
            }

            /// <summary>
            /// Calls lKc5mA4zcSGue on cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT with no arguments; that
            /// call is all this method does.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void N8aaKLZXJuI332FMlQm()
            {
                cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.lKc5mA4zcSGue();
            }
        }

        /// <summary>
        /// Walks the ArrayList in _entries by position and hands out each item as a
        /// DictionaryEntry. Reset puts the position at -1, MoveNext steps it forward, and every
        /// read checks it against the list's current Count.
        /// </summary>
        internal sealed class DGRuilsS3RZ0PQwTe6 : System.Collections.IDictionaryEnumerator, System.Collections.IEnumerator
        {
            /// <summary>
            /// Returns the raw item without the DictionaryEntry cast, so unlike Entry it does not
            /// fail on items of another type. Outside 0 to Count-1, for example after MoveNext has
            /// returned false, it throws InvalidOperationException.
            /// </summary>
            object System.Collections.IEnumerator.Current
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    if (_index < 0 || _index >= GetCount(_entries))
                    {
                        throw new System.InvalidOperationException();
                    }
                    return GetItem(_entries, _index);
                }
            }

            /// <summary>
            /// Runs the same range check as Current, then unboxes the item as DictionaryEntry. An
            /// item of another type throws InvalidCastException, and a null item throws
            /// NullReferenceException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [System.Runtime.CompilerServices.SpecialName]
            public System.Collections.DictionaryEntry GetEntry()
            {
                if (_index < 0 || _index >= GetCount(_entries))
                {
                    throw new System.InvalidOperationException();
                }
                return (System.Collections.DictionaryEntry)GetItem(_entries, _index);
            }


            /// <summary>
            /// Delegates to GetEntry, so Key and Value get both its range check and its cast.
            /// </summary>
            public System.Collections.DictionaryEntry Entry
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return GetEntry();
                }
            }

            /// <summary>
            /// Fetches the whole entry again on each read, so reading Key and then Value costs two
            /// bounds checks and two list reads.
            /// </summary>
            public object Key
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return Entry.Key;
                }
            }

            public object Value
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return Entry.Value;
                }
            }

            /// <summary>
            /// Increments first and then compares with the live Count. Starting from -1, the first
            /// call lands on 0 and returns true only if the list holds at least one item; with 2
            /// items the calls return true, true, false.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public bool MoveNext()
            {
                _index++;
                if (_index >= GetCount(_entries))
                {
                    return false;
                }
                return true;
            }

            /// <summary>
            /// -1 is the position before the first item that MoveNext's increment needs. Current
            /// and Entry throw until MoveNext is called again.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void Reset()
            {
                _index = -1;
            }

            /// <summary>
            /// Read on every bounds check rather than stored, so items added to or removed from the
            /// list during a walk change where MoveNext stops.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static int GetCount(object e)
            {
                return ((System.Collections.ArrayList)e).Count;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetItem(object e, int o)
            {
                return ((System.Collections.ArrayList)e)[o];
            }

            /// <summary>
            /// Current position in _entries; a read is valid only when 0 &lt;= _index &lt; Count.
            /// It has no initializer here.
            /// </summary>
            private int _index;

            /// <summary>
            /// Held as object and cast to ArrayList on each use, so a value of another type fails
            /// with InvalidCastException on the first count or read. Items read through Entry must
            /// be boxed DictionaryEntry values.
            /// </summary>
            private object _entries;
        }

        internal sealed partial class QgeoUjG7FXPoMfGGkj
        {
            /// <summary>
            /// With no initializers, bool fields start false, ints 0, objects null, DateTime fields
            /// default(DateTime) and Color fields Color.Empty.
            /// </summary>
            public bool OC4d2Gh61k;

            public bool xuPddDT3Un;

            public bool k6wdE52RgC;

            public bool Ifld8hJ4S4;

            public bool lOXd4nyTvL;

            public object KuddD7mWZu;

            public object furdAu8J0I;

            public object IDsd92miWy;

            public object XuOduD8k7b;

            public bool NKwdxB3IT6;

            public object wi6dhBP6Cx;

            public bool eecdfaBRRU;

            public bool Mi5d654hZe;

            public bool uP5dnRJReg;

            public bool s8NdFbKE6t;

            public bool HZRdw1F4Q3;

            public bool smMdZ8xtws;

            public bool DVmd5njiLU;

            public bool TXZdo3LgGv;

            public bool fandPp3D30;

            public bool VT2dWSVBYx;

            public bool XScdNf06iq;

            public bool qGRdRDL5KT;

            public bool ihDdytsF7f;

            public bool pEDdXpewkF;

            public bool jYUdSl2Nhm;

            public bool s6ZdT9JhLX;

            public bool t35dgEs8VY;

            public bool t8HdmRHF99;

            public bool enfdLOIVuW;

            public bool GsEdlX18St;

            public bool xBndtHvd2a;

            public bool aY9dcMFJWS;

            public bool EdmdeK6lYi;

            public bool IQldbNFQ6i;

            public int ESrdalP7YM;

            public bool eUQdjGtItk;

            public bool ABhdC8JhtN;

            public object bnAdvlWarg;

            public object aPCdIqd4qG;

            public object GUFdVnAO5h;

            public bool Ua1dJJeT1D;

            public bool p4pdHYBwsl;

            public bool aJ6dqgWUHI;

            public bool pODdQkZ8kx;

            public bool uPOdKKdy79;

            public bool NFZdkuvD6p;

            public bool iy8drHwnlI;

            public bool RTEdM63Ha2;

            /// <summary>
            /// Declared internal, like VxkEMnLssb, while the other fields are public, so it can be
            /// reached only from inside this assembly.
            /// </summary>
            internal object kHwdUBkgpW;

            public object UqZdYVO3gs;

            public object pQodsHrdr0;

            public object EhkdGcIZk5;

            public object lSgdzSQUH1;

            public object h1YE1pXqbx;

            public object y25E05IcjL;

            public object G1AEOjeZD4;

            public object aDMEi9cQ4Y;

            public bool mEGE78aLjF;

            public bool JmSEpAnmGH;

            public bool j7nEBqUZPx;

            public bool S37E3W2Fdr;

            public bool DjIE2wQSrB;

            public bool iNrEdCv8ia;

            public bool WNtEE3P9Ob;

            /// <summary>
            /// DateTime is a struct, so an unset value is default(DateTime), not null.
            /// </summary>
            public System.DateTime McKE8BNXHr;

            public object h01E4LRMyn;

            public bool hXQEDvy7EA;

            public bool T2iEAAmtMb;

            public bool WcCE9JyQw3;

            public bool ij4Eu6U0Iq;

            public bool oDUExj162f;

            public bool ofHEhoB7eS;

            public bool iKREfVhtv3;

            public int gLDE6MRsXi;

            public int lQtEnmXrNF;

            public bool xqaEFSbejR;

            /// <summary>
            /// Typed as the nested k1AukZyl8LWaBxYKVc of tv9YKl1rEAICRiIgoh, as NHYEQuFvVS is. Its
            /// starting value is null or that struct's default, depending on which kind of type it
            /// is.
            /// </summary>
            public tv9YKl1rEAICRiIgoh.k1AukZyl8LWaBxYKVc xn0EwG7io2;

            public int U8vEZcXgZu;

            public int fMvE5fDdm1;

            public int nsgEofrxRd;

            public int opEEPW5mQX;

            public bool VXuEWCPWcs;

            public object SPCENkKBEP;

            public object lxRERVQT3q;

            public bool HUSEyOMpr5;

            public bool VByEXHvAR2;

            public bool oKWESoOwTf;

            public object K3EETfcUln;

            public object mR8EgSOGl9;

            public object mtCEmcVMKh;

            public object ifNELVEIEf;

            public object VyhEllMeTU;

            public object p15EtdK8Hj;

            /// <summary>
            /// Color is a struct, so an unset field holds Color.Empty; checking IsEmpty tells an
            /// unset color apart from black.
            /// </summary>
            public System.Drawing.Color tSbEcTraWt;

            public System.Drawing.Color nV7EefGj3i;

            public bool c7jEbQ3UMC;

            public bool Ko9EaZvWbN;

            public object KFYEj6aByB;

            public bool JKNEC4SXyS;

            public bool eMHEv3qmjF;

            public object WOjEIsYYhp;

            public object lMgEVq8fb3;

            public bool EPDEJ8O8Xi;

            public System.DateTime NisEHOUdEh;

            public bool CIuEqZB5T6;

            public tv9YKl1rEAICRiIgoh.k1AukZyl8LWaBxYKVc NHYEQuFvVS;

            public int QtuEKSYeFl;

            public object QbZEksNKBk;

            public bool oiGEryMZOK;

            /// <summary>
            /// The second internal field, next to kHwdUBkgpW; both start as null.
            /// </summary>
            internal object VxkEMnLssb;
        }
    }
}
