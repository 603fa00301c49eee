/*
 * Holds clsAuction items in a CollectionBase list, adding, indexing, finding by item ID, and
 * deleting after the item runs its own Delete.
 */
using System;
using System.Collections;
using System.Collections.Generic;
namespace DraraLin
{
    public class clsAuctionsCollection : CollectionBase
    {
        public virtual int Add(clsAuction Auction)
        {
            return List.Add(Auction);
        }
        public virtual void New(clsAuction Auction)
        {
            Add(Auction);
        }

        public virtual clsAuction this[int Index]
        {
            get
            {
                // A negative index, such as Find's -1 for no match, yields null instead of
                // throwing.
                if (Index < 0)
                    return null;
                else
                    return (clsAuction)List[Index];
            }
        }
        public void Delete(int nIndex)
        {
            this[nIndex].Delete();
            RemoveAt(nIndex);
        }
        /// <summary>
        /// Linear scan with ordinal string equality; duplicates resolve to the first matching
        /// index, and no match gives -1.
        /// </summary>
        public int Find(string strItemID)
        {

            int nIndex = -1;

            for (int i = 0; i < List.Count; i++)
            {
                if (((clsAuction)(List[i])).strItemID == strItemID)
                {
                    nIndex = i;
                    break;
                }
            }
            return nIndex;

        }


    }
}
