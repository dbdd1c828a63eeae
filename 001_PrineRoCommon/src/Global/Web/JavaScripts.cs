using System;
using System.Collections;
using System.Collections.Generic;
using PrineRo.Common.Extensions;
using OpenQA.Selenium;

namespace PrineRo.Common.Global.Web
{
    public static class JavaScripts
    {
        public const string GetDocumentReadyStateScript = "return document.readyState";

        public const string GetWindowWidth = "return window.innerWidth";
        public const string GetWindowViewportWidth = "return window.visualViewport.width";

        public const string GetElementByPositionScript = "return document.elementFromPoint(arguments[0], arguments[1])";

        public const string GetElementByPositionScriptInElement =
            "return arguments[0].elementFromPoint(arguments[1], arguments[2])";

        /// <summary>
        /// arguments[2] is an optional target width, and scale = target / visual viewport width.
        /// For example, a target of 1920 over a viewport of 960 gives scale 2. The point (400, 300)
        /// is then looked up at (200, 150), and the rect found is multiplied by 2, so callers keep
        /// working in target-width pixels. Returns [null, undefined] when nothing is at the point.
        /// </summary>
        public const string GetElementWithClientRectScript =
            "var scale = 1; if (arguments[2] !== undefined) { scale = arguments[2] / window.visualViewport.width; } " +
            "var element = document.elementFromPoint(arguments[0]/scale, arguments[1]/scale); " +
            "var rect; if (element != null) {rect = element.getBoundingClientRect();} var scaledRect = rect === undefined ? undefined : {top: rect.top*scale," +
            "right: rect.right*scale," +
            "bottom: rect.bottom*scale," +
            "left: rect.left*scale," +
            "width: rect.width*scale," +
            "height: rect.height*scale," +
            "x: rect.x*scale," +
            "y: rect.y*scale}; return [element, scaledRect];";

        /// <summary>
        /// Same scaling as GetElementWithClientRectScript, but the lookup runs on arguments[0],
        /// such as a shadow root. The point and width move to arguments[1..3].
        /// </summary>
        public const string GetElementWithClientRectScriptInElement =
            "var scale = 1; if (arguments[3] !== undefined) { scale = arguments[3] / window.visualViewport.width; } " +
            "var element = arguments[0].elementFromPoint(arguments[1]/scale, arguments[2]/scale); " +
            "var rect; if (element != null) {rect = element.getBoundingClientRect();} var scaledRect = rect === undefined ? undefined : {top: rect.top*scale," +
            "right: rect.right*scale," +
            "bottom: rect.bottom*scale," +
            "left: rect.left*scale," +
            "width: rect.width*scale," +
            "height: rect.height*scale," +
            "x: rect.x*scale," +
            "y: rect.y*scale}; return [element, scaledRect];";

        /// <summary>
        /// Without arguments[1] the rect is returned unscaled. With it, every field is multiplied
        /// by arguments[1] / visual viewport width, as in GetElementWithClientRectScript.
        /// </summary>
        public const string GetElementClientRectScript =
            "if (arguments[1] === undefined) {" +
            "return arguments[0].getBoundingClientRect(); " +
            "} " +
            "var scale = arguments[1] / window.visualViewport.width; " +
            "rect = arguments[0].getBoundingClientRect(); var scaledRect = rect === undefined ? undefined : {top: rect.top*scale," +
            "right: rect.right*scale," +
            "bottom: rect.bottom*scale," +
            "left: rect.left*scale," +
            "width: rect.width*scale," +
            "height: rect.height*scale," +
            "x: rect.x*scale," +
            "y: rect.y*scale}; return scaledRect;";

        public const string GetScrollYScript = "return window.pageYOffset;";
        public const string GetScrollHeightScript = "return document.body.scrollHeight;";
        public const string GetScreenAvailHeightScript = "return window.screen.availHeight;";

        public const string GetScrollWidthScript = "return document.body.scrollWidth;";
        public const string GetScreenAvailWidthScript = "return window.screen.availWidth;";

        public const string ScrollByYStep = "window.scrollBy(0, arguments[0]);";
        public const string ScrollByXStep = "window.scrollBy(arguments[0], 0);";

        /// <summary>
        /// Serializes the tree around arguments[0] as JSON. The walk climbs to the nearest document
        /// or document fragment (nodeType 11), so an element inside a shadow root serializes only
        /// that shadow tree. Returns null for a detached node. LINK, META, STYLE, SCRIPT and
        /// NOSCRIPT elements are left out, shadow roots are nested under their host, and "target"
        /// marks the node that was passed in.
        /// </summary>
        public const string GetDOMjs = @"return (function(argElem) {
                    var notUsedTags = ['LINK', 'META', 'STYLE', 'SCRIPT', 'NOSCRIPT'];
                    var getDOM;
                    var findRootNode = function (element) {
                        var documentFragmentType = 11;
                        while(element) {
                            if(element === document || element.nodeType === documentFragmentType) {
                                return element;
                            }
                            element = element.parentNode;
                        }
                        return null;
                    };

                    var root = findRootNode(argElem);

                    if(!root) { return null; }

                    getDOM = function(node) {
                        var index;
                        var shadowRoot;
                        var children = [];

                        for (index = 0; index < node.childNodes.length; index += 1) {
                            var child = node.childNodes[index];
                            if (child.nodeType === document.ELEMENT_NODE && notUsedTags.indexOf(child.tagName) !== -1) { continue; }

                            children.push(getDOM(child));
                        }

                        if (node.shadowRoot) {
                            shadowRoot = getDOM(node.shadowRoot);
                        }

                        var attr;

                        if (node.nodeType === document.ELEMENT_NODE) {
                            attr = [];

                            for (index = 0; index < node.attributes.length; index += 1) {
                                var item = node.attributes[index];

                                attr.push({ name: item.localName, value: item.value });
                            }
                        }

                        return {
                            nodeType: node.nodeType,
                            nodeName: node.nodeName,
                            attributes: attr,
                            nodeValue: node.nodeValue,
                            children: children,
                            innerText: node.innerText,
                            shadowRoot: shadowRoot,
                            target: argElem === node
                        };
                    };

                    var dom = getDOM(root);
                    return JSON.stringify(dom);

                })(arguments[0]);";

        /// <summary>
        /// Builds cookies from the name/value list that GetDocumentCookies returns. Entries with an
        /// empty name are skipped. With toLowerCase set, both the name and the value are lowercased
        /// before the cookie is made.
        /// </summary>
        public static List<Cookie> GetCookies(object attributesArrayObject, bool toLowerCase = true) =>
            ReadJSDictionary<List<Cookie>>(attributesArrayObject, (list, tuple) =>
            {
                if (!string.IsNullOrEmpty(tuple.Item1))
                {
                    list.Add(new Cookie(tuple.Item1, tuple.Item2));
                }
            }, toLowerCase);

        /// <summary>
        /// Builds a name-to-value map from the list that GetAttributesJs or GetElementInfo returns.
        /// When two entries share a name, TryAdd keeps the first one. With toLowerCase on, names
        /// that differ only in case also collide, so the first of them wins.
        /// </summary>
        public static Dictionary<string, string> GetAttributes(object attributesArrayObject, bool toLowerCase = true) =>
            ReadJSDictionary<Dictionary<string, string>>(attributesArrayObject, (dictionary, tuple) =>
            {
                if (!string.IsNullOrEmpty(tuple.Item1))
                {
                    ((IDictionary<string, string>)dictionary)
                        .TryAdd(tuple.Item1, tuple.Item2);
                }
            }, toLowerCase);

        /// <summary>
        /// Turns a script result, a list of {name, value} objects, into T through addToT. Returns
        /// default(T), which is null for the reference types used here, when the input is not
        /// enumerable. Returns an empty T when no item qualifies. Items that are not
        /// Dictionary&lt;string, object&gt;, or whose name or value is missing or not a string, are
        /// skipped.
        /// </summary>
        public static T ReadJSDictionary<T>(object attributesArrayObject, Action<T, Tuple<string, string>> addToT,
            bool toLowerCase = true) where T : new()
        {
            var dictionaryList = new T();

            if (!(attributesArrayObject is IEnumerable items))
            {
                return default;
            }

            foreach (var item in items)
            {
                if (!(item is Dictionary<string, object> dictionary))
                {
                    continue;
                }

                if (!dictionary.TryGetValue("name", out var name) ||
                    !dictionary.TryGetValue("value", out var value) ||
                    !(name is string) ||
                    !(value is string))
                {
                    continue;
                }

                // toLowerCase lowercases the value as well as the name, so values compared later
                // must be lowercase too.
                addToT(dictionaryList, new Tuple<string, string>(toLowerCase ? name.ToString().ToLower() : name.ToString(), toLowerCase ? value.ToString().ToLower() : value.ToString()));
            }

            return dictionaryList;
        }

        /// <summary>
        /// Defines the counter and observer in page scope but never calls observe, so
        /// DOMChangedIndex changes only once something starts the observer. Everything is lost when
        /// the page navigates.
        /// </summary>
        public static string WatchDogDOMChanges = 
            "var MutationObserver = window.MutationObserver || window.WebKitMutationObserver || window.MozMutationObserver; " +
            "var DOMChangedIndex = 0; " +
            "var observer = new MutationObserver(function(mutations) { DOMChangedIndex++;}); " +
            "function StopMutationObserver() { observer.disconnect(); }; ";


        /// <summary>
        /// StartMutationObserver zeroes DOMChangedIndex and then observes child, attribute and text
        /// changes across the whole subtree. Each observer callback adds one, and a single callback
        /// may cover several mutations.
        /// </summary>
        public static string WatchDogShadowDOMChanges =
            "var MutationObserver = window.MutationObserver || window.WebKitMutationObserver || window.MozMutationObserver; " +
            "var DOMChangedIndex = 0; " +
            "var observer = new MutationObserver(function(mutations) { DOMChangedIndex++;}); " +
            "var configObserver = { childList: true, subtree: true, attributes: true, characterData: true }; "+
            "function StartMutationObserver() {DOMChangedIndex = 0; observer.observe(arguments[0] || document, configObserver); } "+
            "function StopMutationObserver() { observer.disconnect(); }; ";

        public static string StartWatchDogDOMChanges = "StartMutationObserver(arguments[0]);";

        public static string StopWatchdogDOMChanges = "StopMutationObserver();";

        /// <summary>
        /// Returns null instead of throwing when no watchdog script has defined DOMChangedIndex in
        /// this page, for example after a navigation.
        /// </summary>
        public static string GetDOMChangedIndex = "try { return DOMChangedIndex; } catch (err1) { return null; }";

        /// <summary>
        /// Wraps XMLHttpRequest.prototype.open so every request opened afterwards adjusts
        /// XHRLoadingCount on each readystatechange. Ready states 0, 2 and 4 subtract one, and the
        /// others add one, the loading state only once per request. Requests opened before
        /// StartXHRInterceptor runs are not counted.
        /// </summary>
        public static string XHRListener =
            "var XHRLoadingCount = 0; function StartXHRInterceptor() { var nativeOpenWrapper = XMLHttpRequest.prototype.open; XMLHttpRequest.prototype.open = function() { var loadingCounted = false; this.addEventListener(\"readystatechange\", function(response) { if(this.readyState === 4 || this.readyState === 2 || this.readyState === 0) {XHRLoadingCount--;} else if (this.readyState !== 3 || !loadingCounted) { if (this.readyState === 3) { loadingCounted = true; } XHRLoadingCount++;}}); return nativeOpenWrapper.apply(this, arguments); }; };";

        public static string StartXHRInterceptor = "StartXHRInterceptor();";

        /// <summary>
        /// Returns null rather than throwing when XHRListener has not been injected into the
        /// current page.
        /// </summary>
        public static string GetXHRLoadingCount = "try { return XHRLoadingCount; } catch (err1) { return null; }";

        /// <summary>
        /// Builds an absolute path from the document down to arguments[0], with an index on every
        /// step. Each index counts earlier siblings with the same nodeName plus one, giving for
        /// example /HTML[1]/BODY[1]/DIV[2]. Text and comment nodes get text() and comment(). A
        /// Document argument returns "/".
        /// </summary>
        public static string GetXPathFromWebElement = "var node = arguments[0];  " +
                                                      "var comp, comps = [];     " +
                                                      "var parent = null;    " +
                                                      "var xpath = '';    if (node instanceof Document) {        return '/';    }    for (; node && !(node instanceof Document); node = node.nodeType == Node.ATTRIBUTE_NODE ? node.ownerElement : node.parentNode) {        comp = comps[comps.length] = {};        switch (node.nodeType) {            case Node.TEXT_NODE:                comp.name = 'text()';                break;            case Node.ATTRIBUTE_NODE:                comp.name = '@' + node.nodeName;                break;            case Node.PROCESSING_INSTRUCTION_NODE:                comp.name = 'processing-instruction()';                break;            case Node.COMMENT_NODE:                comp.name = 'comment()';                break;            case Node.ELEMENT_NODE:                comp.name = node.nodeName;                break;        }        var position = 1, curNode;        if (node.nodeType == Node.ATTRIBUTE_NODE) {            comp.position = null;        }        for (curNode = node.previousSibling; curNode; curNode = curNode.previousSibling) {            if (curNode.nodeName == node.nodeName) {                ++position;            }        }        comp.position = position;    }    for (var i = comps.length - 1; i >= 0; i--) {        comp = comps[i];        xpath += '/' + comp.name;        if (comp.position != null) {            xpath += '[' + comp.position + ']';        }    }    return xpath;";

        /// <summary>
        /// Fires synthetic drag events in browser order: dragstart on the source, dragenter,
        /// dragover and drop on the target, then dragend on the source. All of them share one
        /// hand-made dataTransfer object, so data set in dragstart is readable in drop.
        /// </summary>
        public static string DragDropWebElement =
            "var src=arguments[0],tgt=arguments[1];var dataTransfer={dropEffect:'',effectAllowed:'all',files:[],items:{},types:[],setData:function(format,data){this.items[format]=data;this.types.push(format);},getData:function(format){return this.items[format];},clearData:function(format){}};var emit=function(event,target){var evt=document.createEvent('Event');evt.initEvent(event,true,false);evt.dataTransfer=dataTransfer;target.dispatchEvent(evt);};emit('dragstart',src);emit('dragenter',tgt);emit('dragover',tgt);emit('drop',tgt);emit('dragend',src);";

        /// <summary>
        /// A naturalWidth above zero means the image has decoded. An image that failed to load or
        /// is not yet loaded reports 0.
        /// </summary>
        public static string CheckImageVisible =
            "return (typeof arguments[0].naturalWidth!=\"undefined\" && arguments[0].naturalWidth > 0)";

        /// <summary>
        /// Contains a {0} placeholder that the XPath text replaces before the script runs. That
        /// text sits inside single quotes.
        /// </summary>
        public static string ExecuteXpath = "return  arguments[0].evaluate('{0}', arguments[0], null, XPathResult.ANY_TYPE, null );";

        public static string LeftClickScript = "arguments[0].click();";
        public static string LeftClickActiveElementScript = "document.activeElement.click();";

        public static string LeftClickWebElementEventScript =
            " if(arguments[0] != null) { " +
            "var event = document.createEvent('MouseEvent'); " +
            "event.initMouseEvent('click', true, true, window, 0, 0, 0, 0, 0, false, false, false, false, 0, null);" +
            " arguments[0].dispatchEvent(event); " +
            " }";

        public static string HoverWebElement =
            " if(arguments[0] != null) {" +
            " try { arguments[0].focus(); } catch (err) { }" +
            " try { " +
            "var event = document.createEvent('MouseEvents'); " +
            "event.initMouseEvent('mouseover', true, true, window, 0, 0, 0, 0, 0, false, false, false, false, 0, null); " +
            "arguments[0].dispatchEvent(event);" +
            " } catch (err1) { }" +
            " }";

        /// <summary>
        /// If nothing is at (x, y), the window scrolls so the point can be reached, and positionY
        /// is adjusted to viewport coordinates before the second lookup. Focus and mouseover then
        /// go to the element found. Callers that append to this read positionX, positionY and
        /// element.
        /// </summary>
        public static string HoverPositionScriptWithoutResult =
            "var positionX=arguments[0]; " +
            "var positionY=arguments[1];" +
            " var rectOld;" +
            " var deltaY;" +
            " var element;" +
            " var testElement;" +
            " var rectDOC;" +
            " element = document.elementFromPoint(positionX, positionY); " +
            " if (element == null) { " +
            "rectDOC = document.documentElement.getBoundingClientRect(); " +
            "if (Math.abs(rectDOC.top) > positionY) { " +
            "window.scrollTo(0, positionY); positionY=0; " +
            "}" +
            " else if ((Math.abs(rectDOC.top) + document.documentElement.clientHeight) < positionY) { " +
            "testElement = document.elementFromPoint(0, 0);" +
            " window.scrollTo(0, positionY); " +
            "rectOld = testElement.getBoundingClientRect(); positionY = rectOld.top + positionY; " +
            "} " +
            "element = document.elementFromPoint(positionX, positionY); " +
            "}" +
            HoverWebElement.Replace("arguments[0]", "element");

        /// <summary>
        /// Returns the possibly adjusted positionY, so the caller knows where the hover actually
        /// landed after any scroll.
        /// </summary>
        public static string HoverPositionScript = HoverPositionScriptWithoutResult + " return positionY;";

        /// <summary>
        /// insideX and insideY are the click offsets inside the element. For example, a click at x
        /// 250 on an element whose left is 200 gives insideX 50.
        /// </summary>
        public static string ClickPositionScript = HoverPositionScriptWithoutResult +
                                         " if(element != null) { " +
                                         "var rectElement = element.getBoundingClientRect(); " +
                                         "var insideX = positionX - Math.abs(rectElement.left); " +
                                         "var insideY = positionY - Math.abs(rectElement.top); " +
                                         "var event = document.createEvent('MouseEvent');  " +
                                         "event.initMouseEvent('click', true, true, window, 0, positionX, positionY, insideX, insideY, false, false, false, false, 0, null); " +
                                         " element.dispatchEvent(event); " +
                                         " } return positionY;";

        public static string SendKeyEventScript =
            " var event = document.createEvent('KeyboardEvent'); event.initKeyboardEvent('keypress', true, true, document.defaultView, false, false, false, false, arguments[0].charCodeAt(0), 0); document.dispatchEvent(event); ";

        public static string SetValueActiveElementScript = " document.activeElement.value = document.activeElement.value + arguments[0]";

        public static string SetValueElementScript =
            "var elem = arguments[0]; " +
            " if (\"textContent\" in elem && !(\"value\" in elem)) { " +
            "elem.textContent = elem.textContent + arguments[1]; " +
            "} " +
            " elem.value = elem.value + arguments[1]; ";

        public static string DoubleClickPositionScript = HoverPositionScriptWithoutResult +
                                               " if(element != null) { " +
                                               "var event = document.createEvent('MouseEvent'); " +
                                               "event.initMouseEvent('dblclick', true, true, window, 1, positionX, positionY, 0, 0, false, false, false, false, 0, null); " +
                                               "element.dispatchEvent(event); " +
                                               " } return positionY;";

        /// <summary>
        /// Button 2 in initMouseEvent is the secondary (right) button. Hover runs first because it
        /// is part of the shared prefix.
        /// </summary>
        public static string ContextMenuClickPositionScript = HoverPositionScriptWithoutResult +
                                                    " if(element != null) { " +
                                                    "var event = document.createEvent('MouseEvent'); " +
                                                    "event.initMouseEvent('contextmenu', true, true, window, 1, positionX, positionY, 0, 0, false, false, false, false, 2, null); " +
                                                    "element.dispatchEvent(event); " +
                                                    " } return positionY;";

        public static string ContextMenuClickElementScript =
            " if(arguments[0] != null) { var event = document.createEvent('MouseEvent'); event.initMouseEvent('contextmenu', true, true, window, 1, 0, 0, 0, 0, false, false, false, false, 2, null); arguments[0].dispatchEvent(event);  }";

        public static string RightDoubleClickPositionScript = HoverPositionScriptWithoutResult +
                                                    " if(element != null) { " +
                                                    "var event = document.createEvent('MouseEvent'); " +
                                                    "event.initMouseEvent('dblclick', true, true, window, 1, positionX, positionY, 0, 0, false, false, false, false, 2, null); " +
                                                    "element.dispatchEvent(event); " +
                                                    " } return positionY;";

        /// <summary>
        /// Moves focus to the next visible focusable control within the active element's form only.
        /// Nothing happens when the active element has no form.
        /// </summary>
        public static string SendTabKey =
            " var focussableElements = 'a:not([disabled]), button:not([disabled]), input:not([disabled]), [tabindex]:not([disabled]):not([tabindex=\"-1\"])'; if (document.activeElement && document.activeElement.form) { var focussable = Array.prototype.filter.call(document.activeElement.form.querySelectorAll(focussableElements), function(element) { return element.offsetWidth > 0 || element.offsetHeight > 0 || element === document.activeElement }); var index = focussable.indexOf(document.activeElement); if (focussable[index + 1]) { focussable[index + 1].focus(); } }";

        public static string GetActiveElement = "return document.activeElement;";

        /// <summary>
        /// Assigning src makes the browser resolve a relative path against the page's base URL.
        /// Reading it back gives the absolute form.
        /// </summary>
        public static string GetImageAbsoluteByRelativePath = "var image1=new Image(); image1.src=arguments[0]; return image1.src;";

        public static string GetAttributesJs = @"var attrs = arguments[0].attributes;
              var result = [];
              for(var index = 0; index < attrs.length; index += 1) {
                    result.push({name: attrs[index].name, value: attrs[index].value});
              }
              return result;";

        /// <summary>
        /// Scrolls the element by a third of its visible height. For example, a clientHeight of 600
        /// moves 200 pixels.
        /// </summary>
        public static string ElementScrollDown = " arguments[0].scrollTop += arguments[0].clientHeight/3; return true;";

        public static string ElementScrollUp = " arguments[0].scrollTop -= arguments[0].clientHeight/3; return true;";

        /// <summary>
        /// Returns false when the body has no scroll height or the offset is unknown. A missing or
        /// non-positive step falls back to screen.availHeight. The step is capped by bottomY =
        /// scrollHeight - availHeight + 150 - scrollY. For example, with a height of 3000, a screen
        /// of 1000, an offset of 1500 and no step, bottomY is 650, so the window scrolls 650
        /// instead of 1000. When a step is given, availHeight stays 0 in that formula.
        /// </summary>
        public static string ScrollDown =
            " if (document.body.scrollHeight == null || document.body.scrollHeight == 0)" +
            " { " +
            "return false; " +
            "} " +
            "var scrollHeight = document.body.scrollHeight; " +
            "if (window.pageYOffset == null) { return false; } " +
            "var scrollY = window.pageYOffset; " +
            "var availHeight = 0; " +
            "var availStep = arguments[0]; " +
            "if (availStep == null || availStep <= 0)" +
            " { availHeight = window.screen.availHeight; " +
            "if(availHeight == null || availHeight == 0) { " +
            "return false; } " +
            "availStep = availHeight; } " +
            "var bottomY = scrollHeight - availHeight + 150 - scrollY; " +
            "var realStep = bottomY < availStep ? bottomY : availStep; " +
            "window.scrollBy(0, realStep); " +
            "return true;";

        /// <summary>
        /// Returns false when already at the top. The upward step is capped at the current offset.
        /// For example, an offset of 300 with a step of 800 scrolls by -300.
        /// </summary>
        public static string ScrollUp =
            " if (window.pageYOffset == null || window.pageYOffset == 0) { " +
            "return false; } " +
            "var scrollY = window.pageYOffset; " +
            "var availHeight = 0; " +
            "var availStep = arguments[0]; " +
            "if (availStep == null || availStep <= 0) " +
            "{ availHeight = window.screen.availHeight; if(availHeight == null || availHeight == 0) { return false; } " +
            "availStep = availHeight; } " +
            "var realStep = scrollY < availStep ? -scrollY : -availStep; " +
            "window.scrollBy(0, realStep); " +
            "return true;";

        public static string TrimEndValueCharFromActiveElementScript = 
            " document.activeElement.value = document.activeElement.value.slice(0,-1)";

        /// <summary>
        /// Returns a map with the position, tag, text, size, attributes and a visibility flag for
        /// arguments[0]. arguments[1] scales the rect the same way as GetElementClientRectScript.
        /// isVisible swallows errors and then answers true. Otherwise an element counts as visible
        /// when it is displayed, visible, at least 0.1 opaque, has size, and has its centre inside
        /// the viewport.
        /// </summary>
        public static string GetElementInfo = " var isVisible = function(elem) { " +
            "try { " +
            "var style = getComputedStyle(elem); " +
            "if (style.display === 'none') return false; " +
            "if (style.visibility !== 'visible') return false; " +
            "if (style.opacity < 0.1) return false; " +
            "} catch (err1) { } " +
            "try { " +
            "var rect; " +
            "if (arguments[1] === undefined) { " +
            "    rect = elem.getBoundingClientRect(); " +
            "} else { " +
            "    var scale = arguments[1] / window.visualViewport.width; " +
            "    var rectNotScaled = elem.getBoundingClientRect(); " +
            "    rect = rectNotScaled === undefined ? undefined : {top: rectNotScaled.top*scale," +
            "right: rectNotScaled.right*scale," +
            "bottom: rectNotScaled.bottom*scale," +
            "left: rectNotScaled.left*scale," +
            "width: rectNotScaled.width*scale," +
            "height: rectNotScaled.height*scale," +
            "x: rectNotScaled.x*scale," +
            "y: rectNotScaled.y*scale}; " +
            "} " +
            "if (elem.offsetWidth + elem.offsetHeight + rect.height + rect.width === 0) return false; " +
            "var elemCenter = { x: rect.left + elem.offsetWidth / 2, y: rect.top + elem.offsetHeight / 2 }; " +
            "if (elemCenter.x< 0) return false; " +
            "if (elemCenter.x > (document.documentElement.clientWidth || window.innerWidth)) return false; " +
            "if (elemCenter.y< 0) return false; " +
            "if (elemCenter.y > (document.documentElement.clientHeight || window.innerHeight)) return false; " +
            "} catch (err1) { } " +
            "return true; }; " +
            "var element = arguments[0]; " +
            "var rect; " +
            "if (arguments[1] === undefined) { " +
            "    rect = element.getBoundingClientRect(); " +
            "} else { " +
            "    var scale = arguments[1] / window.visualViewport.width; " +
            "    var rectNotScaled = element.getBoundingClientRect(); " +
            "    rect = rectNotScaled === undefined ? undefined : {top: rectNotScaled.top*scale," +
            "right: rectNotScaled.right*scale," +
            "bottom: rectNotScaled.bottom*scale," +
            "left: rectNotScaled.left*scale," +
            "width: rectNotScaled.width*scale," +
            "height: rectNotScaled.height*scale," +
            "x: rectNotScaled.x*scale," +
            "y: rectNotScaled.y*scale}; " +
            "} " +
            "var arr = {elementPositionX:'value0', elementPositionY:'value1'}; " +
            "arr['elementPositionX'] = rect.left; " +
            "arr['elementPositionY'] = rect.top; " +
            "arr['elementTagName'] = element.tagName; " +
            "arr['elementIsVisible'] = isVisible(element); " +
            "arr['elementText'] = element.innerText;" +
            "if (rect.width === undefined) { " +
            "arr['elementSizeWidth'] = element.offsetWidth; " +
            "arr['elementSizeHeight'] = element.offsetHeight;" +
            "}" +
            "else { arr['elementSizeWidth'] = rect.width; " +
            "arr['elementSizeHeight'] = rect.height;" +
            "} " +
            "var attrs = element.attributes; " +
            "var result = []; " +
            "for(var index = 0; index < attrs.length; index += 1) { " +
            "result.push({name: attrs[index].name, value: attrs[index].value}); " +
            "} " +
            "arr['elementAttributes'] = result; " +
            "return arr;";

        /// <summary>
        /// Splits document.cookie on "; " and each part at its first "=", so a value may itself
        /// contain "=". A part with no "=" yields an empty name, which GetCookies then skips.
        /// </summary>
        public static string GetDocumentCookies =
            "var cookie = document.cookie; " +
            " var result = []; " +
            " if(cookie == null) { return result; } " +
            " var attrs = cookie.split(\"; \"); " +
            " for(var index = 0; index < attrs.length; index += 1) " +
            "{ var COO = attrs[index]; var name = COO.substr(0, COO.indexOf(\"=\")); var value = COO.substr(COO.indexOf(\"=\") + 1); " +
            "result.push({name: name, value: value}); } return result;";

        public static string SetDropdownByIndex = "arguments[0].selectedIndex = arguments[1];";
        public static string SetDropdownByValue = "arguments[0].value = arguments[1];";
        /// <summary>
        /// Compares against each option's visible text. When several options match, the last one
        /// stays selected.
        /// </summary>
        public static string SetDropdownByText = "var dropdownlistbox = arguments[0];" +
                                      "for(var x=0;x<dropdownlistbox.options.length; x++)" +
                                      "{" +
                                      "if(arguments[1] == dropdownlistbox.options[x].text)" +
                                      "dropdownlistbox.selectedIndex = x;" +
                                      "}";

        /// <summary>
        /// Fires only the dblclick event, without the preceding click events.
        /// </summary>
        public static string DoubleLeftClick = "var event = new MouseEvent('dblclick', {'view': window, 'bubbles': true, 'cancelable': true});arguments[0].dispatchEvent(event);";

        public static string GetShadowRoot = "return arguments[0].shadowRoot;";
        public static string GetShadowRootFromDocument = "return document.shadowRoot;";

    }
}
