namespace WetterApp.Draw.HTML.Welcome
{
    /// <summary>
    /// The intro's background pages: a sky band that moves sideways and a drop-shaped oval that
    /// rises as the intro pages are swiped. The intro calls doscroll(p) with p from 0 (first page)
    /// to 1 (last page). Html draws with styled blocks, SVGHtml with an inline SVG.
    /// </summary>
    public static class Welcomehtml
    {
        // Same phases as WelcomeBackground: the oval follows the first quarter of the way, holds
        // in the middle and climbs ten times as fast on the last quarter.
        const string Script = @"<script>
function rise(p) { var c = p * 4; return c < 1 ? c : (c < 3 ? 1 : 1 + (c - 3) * 10); }
</script>";

        public static string Html => @"<!DOCTYPE html>
<html><head><meta name=""viewport"" content=""width=device-width, initial-scale=1"">
<style>
html, body { margin: 0; height: 100%; overflow: hidden; background: #293D4F; }
#sky { position: absolute; left: -100%; top: 0; width: 200%; height: 60%; background: linear-gradient(90deg, #68B022, #9CCB6B, #68B022); }
#drop { position: absolute; left: calc(50% - 150vh); width: 300vh; height: 270vh; border-radius: 50%; background: rgba(41, 61, 79, 0.65); box-shadow: 0 -5px 8px #000; }
</style>" + Script + @"
<script>
function doscroll(p) {
  document.getElementById('sky').style.transform = 'translateX(' + (60 * p) + 'vw)';
  document.getElementById('drop').style.top = (43 - 5 * rise(p)) + 'vh';
}
</script></head>
<body onload=""doscroll(0)""><div id=""sky""></div><div id=""drop""></div></body></html>";

        public static string SVGHtml => @"<!DOCTYPE html>
<html><head><meta name=""viewport"" content=""width=device-width, initial-scale=1"">
<style>html, body, svg { margin: 0; width: 100%; height: 100%; overflow: hidden; background: #293D4F; }</style>" + Script + @"
<script>
function doscroll(p) {
  document.getElementById('sky').setAttribute('x', -100 + 60 * p);
  document.getElementById('drop').setAttribute('cy', 178 - 5 * rise(p));
}
</script></head>
<body onload=""doscroll(0)"">
<svg viewBox=""0 0 100 100"" preserveAspectRatio=""none"">
<defs><linearGradient id=""g""><stop offset=""0"" stop-color=""#68B022""/><stop offset=""0.5"" stop-color=""#9CCB6B""/><stop offset=""1"" stop-color=""#68B022""/></linearGradient></defs>
<rect id=""sky"" x=""-100"" y=""0"" width=""200"" height=""60"" fill=""url(#g)""/>
<ellipse id=""drop"" cx=""50"" cy=""178"" rx=""150"" ry=""135"" fill=""#293D4F"" fill-opacity=""0.65""/>
</svg></body></html>";
    }
}
