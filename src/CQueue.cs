/*
 * Holds up to six distinct short values in a fixed array. Add skips duplicates, Remove fills the
 * gap with the last element so order is not kept, and Clear only resets the counters.
 */
using UnityEngine;
// 一个顺序存储的队列
public class CQueue {
	
	private const int iDefSize = 6;
	public short[] m_arrList;
	public int m_iCount; 
	public float m_fxMin;
	public float m_fxMax;
	private int m_iCurIndex;

	public CQueue() {
		m_arrList = new short[iDefSize];
		m_iCurIndex = 0;
		m_iCount = 0;
	}
	
	// add
	public void Add(short value) {
		// A seventh distinct value runs past the six-slot array and throws.
		if (!IsFind(value)) {
			m_arrList[m_iCurIndex] = value;
			m_iCurIndex++;
			m_iCount ++;
		}
	}
	// Remove
	public void Remove(short data) {
		for (int i = 0; i < m_iCount; i++) {
			if (m_arrList[i] == data) {
				m_iCurIndex--;
				m_arrList[i] = m_arrList[m_iCurIndex];
				m_iCount--;
			}
		}
	}
	// Clear
	public void Clear(){
		m_iCurIndex = 0;
		m_iCount = 0;
	} 
	
	private bool IsFind(short value) {
		for (int i = 0; i < m_iCount; i++) {
			if (m_arrList[i] == value) {
				return true;
			}
		}
		return false;
	}
	
}
