/*
 * Holds how many water, sand, horizontal, vertical and cross obstacles there are, all set once by
 * the constructor without any checks.
 */
using UnityEngine;


public class CManagerObstacle
{
  public  int m_iObWaterCount;
  public  int m_iObSandCount;

  public  int m_iObHoriCount;
  public  int m_iObVertiCount;
  public  int m_iObCrossCount;

  public CManagerObstacle(int waterCount, int sandCount, int horiCount, int vertiCount, int crossCount)
  {
      m_iObWaterCount = waterCount;
      m_iObSandCount = sandCount;
      m_iObHoriCount = horiCount;
    m_iObVertiCount = vertiCount;
    m_iObCrossCount = crossCount;
  }
}
