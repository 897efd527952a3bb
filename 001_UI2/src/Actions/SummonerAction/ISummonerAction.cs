/*
 * Summoner action contract whose DoSummonerAction returns an IEnumerator over a list of server
 * result entries, a shape suited to a Unity coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using Dratavex.Network.Protocol;

namespace Actions.SummonerAction
{
    internal interface ISummonerAction
    {
        void Init (Actor owner);
        IEnumerator DoSummonerAction (List<ShotResult.Types.SummonerActionResultInfo> result);
    }
}
