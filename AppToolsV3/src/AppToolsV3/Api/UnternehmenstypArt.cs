/*
 * Company type kinds numbered from 1: EV=1, ALLGEMEIN=2, GMBH=3.
 */
namespace AppToolsV3.Api
{
    public enum UnternehmenstypArt
    {
        EV=1,
        ALLGEMEIN,
        GMBH
    }
}
