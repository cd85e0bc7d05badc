/*
 * Chooses the steering model for the race site once, at construction; AiHorse reads it back
 * through GetAiStrategyInstance.
 */
using UnityEngine;

public class CMatchFactory
{
    public CMatchModel m_oMatchModel;
    public CMatchFactory(EuMatchSite euMatchModel, CHorse oHorse,Transform transform)
    {
        switch (euMatchModel)
        {
            // enum_null leaves the model null, so the getter returns null; any unlisted site falls
            // back to the ring-site model.
            case EuMatchSite.enum_null:
                break;
            case EuMatchSite.enum_ring_site:
                m_oMatchModel = new CMatchRingSite(oHorse, transform);
                break;
            case EuMatchSite.enum_line_site:
                m_oMatchModel = new CMatchLineSite(oHorse, transform);
                break;
            default:
                m_oMatchModel = new CMatchRingSite(oHorse, transform);
                break;
        }
    }

    public CMatchModel GetAiStrategyInstance()
    {
        return m_oMatchModel;
    }
}
