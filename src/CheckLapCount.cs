/*
 * Records which numbered checkpoints have been passed, in first-seen order, and tests that record
 * against expected sequences. Push appends a value only if it is not already among the first
 * curCount entries. Clear and CheckArrayInPart1 zero the record. The IsAdd and IsNotNormal queries
 * compare fixed positions with the values 1, 2, 3 and so on.
 */
using UnityEngine;

public class CheckLapCount{

    private int nLen;

    private int[] arrSet;

    private int curCount;

    public CheckLapCount( int len)
    {
        nLen = len;

        arrSet = new int[len];
    }

    /// <summary>
    /// Duplicates are ignored, so pushing 1, 2, 2, 3 stores 1, 2, 3 and curCount ends at 3.
    /// </summary>
    public void Push(int data)
    {
        int nCount = 0;

        for (nCount = 0; nCount < curCount; nCount++)
        {
            if (data == arrSet[nCount])
            {
                return;
            }
        }
        arrSet[nCount] = data;

        curCount++;
        if (curCount > nLen)
        {
            curCount = nLen;
        }
    }

    public void Clear()
    {
        for (int i = 0; i < nLen; i++)
        {
            arrSet[i] = 0;
        }
        curCount = 0;
    }

    /// <summary>
    /// True only when every one of the nLen slots holds its position plus one, e.g. 1,2,3,4 for
    /// nLen 4; a zero slot left by an unfilled record returns false.
    /// </summary>
    public bool IsAddLap()
    {
        for (int i = 0; i < nLen; i++)
        {
            if (arrSet[i] != i + 1)
            {
                return false;
            }
        }
        return true;
    }

    public bool IsAddPart2()
    {
        for (int i = 0; i < 2; i++)
        {
            if (arrSet[i] != i + 1)
            {
                return false;
            }
        }

        return true;
    }

    public bool IsAddPart3()
    {
        for (int i = 0; i < 3; i++)
        {
            if (arrSet[i] != i + 1)
            {
                return false;
            }
        }
        return true;
    }

    public bool IsAddPart1()
    {
        for(int i=0;i<2;i++)
        {
            if(arrSet[i] != i+1)
            {
                return false;
            }
            
        }

        return true;
    }

    /// <summary>
    /// Reads slots 0 to 3, so nLen must be at least 4; true only for the exact order 1,4,3,2.
    /// </summary>
    public bool IsNotNormalRunInPart1()
    {
        if (arrSet[0] == 1 && arrSet[1] == 4 && arrSet[2] == 3 && arrSet[3] == 2)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Slot 0 is not checked. If slots 1 to 3 are not 2,3,4, the whole record is cleared: 1,3,...
    /// is wiped, while 1,2,3,4 is kept.
    /// </summary>
    public void CheckArrayInPart1()
    {
        bool isUnusualIndex = false;

        for (int i = 1; i < 4; i++)
        {
            if (arrSet[i] != i + 1)
            {
                isUnusualIndex = true;
                break;
            }
        }
        if (isUnusualIndex)
        {
            for (int i = 0; i < nLen; i++)
            {
                arrSet[i] = 0;
            }
            curCount = 0;
        }
    }
}
