/*
 * Prepares a tree of report Section objects for rendering and defines two sketch token types.
 * PreProcess sorts each section's children and removes eval tokens. It also recurses into child
 * sections and wraps each run between a Begin and an End control token into a new kept-together
 * sticky-block section. RepositionChildren first resizes graphic tokens throughout the tree, then
 * walks each section's children from the bottom up: nested sections are repositioned before their
 * heights are used, right-docked items are aligned, and lower children are pushed down where a
 * section overlaps them. Progress counters are copied from a section into its children and back to
 * its parent as this walk proceeds, and CheckBadItems recursively collects layout and text errors
 * for the requested error kinds.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.AnswerBase;
using Jalterel.Core.Project.Report;
using TOKEN_TYPE = Jalterel.Core.Project.Report.TokenType;

using Jalterel.Core.ResourceStrings.Report;
using System.Xml.XPath;


namespace Jalterel.Core.Report
{
    /// <summary>
    /// Extentions of <c>Section</c> for manipulating <c>Section</c> and its children during preprocessing.
    /// Handles horizontal iteration, positioning, sticky block, potential error checking
    /// </summary>
    public static class SectionExtentions
    {
        #region  --  PreProcessing  --
        /// <summary>
        /// Hands the horizontal iteration of the child at startIdx to a HorizontalIterate helper
        /// and returns the index the caller's loop should continue from; RepositionTheChildren
        /// assigns this result straight back to its loop counter.
        /// </summary>
        private static int HorizontallyIterate(this Section s, List<TokenBase> childrenList, int startIdx)
        {
            HorizontalIterate hI = new HorizontalIterate(s, childrenList, startIdx);
            return hI.Iterate();
        }

        /// <summary>
        /// Resets the size of graphic tokens. This is used to reset the size of derived graphic tokens when it
        /// has prefixed data.
        /// </summary>
        /// <param name="section"></param>
        private static void ReSizeGraphics(this Section section)
        {
            // Depth-first walk: graphic tokens are resized in place and nested sections are
            // searched the same way, so graphics at any depth are covered, while all other tokens
            // are left untouched.
            foreach (TokenBase tkn in section.Children)
            {
                if (tkn is GraphicToken)
                {
                    ((GraphicToken)tkn).ReSize();
                }
                else if (tkn is Section)
                {
                    ReSizeGraphics((Section)tkn);
                }
            }
        }

        /// <summary>
        /// Repositions graphic tokens and any children that have been sorted by the top value
        /// </summary>
        /// <param name="section"></param>
        /// <param name="doHorizIteration"></param>
        public static void RepositionChildren(this Section section, bool doHorizIteration)
        {
            // Resizing runs before repositioning so that the overlap tests and height totals in
            // the repositioning pass read the graphics' updated sizes rather than their old ones.
            section.ReSizeGraphics();

            section.RepositionTheChildren(doHorizIteration);
        }

        /// <summary>
        /// Prior to repositioning the section by the tokens,
        /// look for iterative sections which were iterated with no distance between each other.
        /// This takes place prior to reshifting down child sections which may move
        /// iterative sections apart from each other.
        /// This also takes place prior to iterative section reshifting down themselves.
        /// NOTE: Top and Height moves/diffs are used instead of Y to maintain
        /// control of the utilized spacing used within the iteration.
        /// </summary>
        /// <param name="section"></param>
        private static void PreShiftMoveIterativeSections(this Section section)
        {
            var childCount = section.ChildrenCount;

            // Running total of the heights of stacked iterative copies seen so far; every later
            // child, section or token, is moved down by this total. Example: three full-width
            // iterative sections named ROW, all at Top 0 with height 10. The first stays at 0 and
            // adds 10; the second still matches the third, moves to 10 and raises the total to 20;
            // the last has no matching neighbour, adds nothing and moves to 20.
            float prevSectMove = 0;

            for (int i = 0; i < childCount; i++)
            {
                float heightMoved = 0;
                TokenBase tkn = section.Children[i];
                Section s = tkn as Section;
                // Assert child is a section
                if (s != null && s.IsIterative &&
                    s.Width == section.Width)
                {
                    // The following check only takes places for full width sections.
                    string tokenName = tkn.Name;
                    // Check if token's name is the same as the next token's name.
                    // If so, these might be iterative sections.
                    if ((i + 1) < childCount)
                    {
                        string nextTokenName = section.Children[i + 1].Name;
                        // Both tops are read before this child is shifted below, so copies that
                        // were all produced at the same Top still compare equal even after earlier
                        // copies in the run have moved.
                        var top = tkn.Top;

                        var nextTop = section.Children[i + 1].Top;

                        if (tokenName == nextTokenName &&
                            SysMath.CompareFloats(top, nextTop) == 0)
                        {
                            // Assert both iterative sections have zero height diff.
                            // The next section has yet to be repositioned so this selection only covers
                            // those being moved by previous iteration sections.
                            float heightDiff = tkn.GetObjectHeight();
                            // A size-to-contents section first has its Height recomputed from its
                            // children, and that recomputed value is what later siblings move by;
                            // other sections contribute their object height as it stands.
                            if (s.SizeToContents)
                            {
                                s.Height = Section.TotalHeight(s.Children);
                                heightDiff = s.Height;
                            }
                            heightMoved = heightDiff;
                        }
                    }
                }
                if (prevSectMove != 0)
                {
                    tkn.Top += prevSectMove;
                }
                // The total is raised only after this child has been shifted, so each child moves
                // by the heights of the copies before it and never by its own.
                prevSectMove += heightMoved;
            }
        }

        /// <summary>
        /// This is the actual function but it is private because the user should call that will also reposition child sections
        /// </summary>
        /// <param name="section"></param>
        /// <param name="doHorizIteration"></param>
        private static void RepositionTheChildren(this Section section, bool doHorizIteration)
        {
            // 'LOOKUP' is no longer a special section so this is a test to see if the following
            // children reorganization is harmful to said section.
            if (section.Name == "LOOKUP")
            {
                // A section named LOOKUP returns before any progress event, sorting, shifting or
                // height growth, so its children keep their order and positions and its height is
                // unchanged.
                return;
            }
            var count = section.ChildrenCount;

            // PROGRESS EVENT START 
            // Only increment section progress on the non-groupBy children
            if (!section.IsProgressStepNull && section.MainProgress.Length > 0)
            {
                // Progress is only reported for sections that have children. The first such
                // section finds the total still zero and takes it from its parent's child count.
                // The init event is sized at seven steps per child, so a parent with 4 children
                // starts a 28-step run. After that each call adds one step until the count exceeds
                // the total.
                if (count > 0)
                {
                    if (section.MainProgressTotalCount == 0)
                    {
                        if (!section.IsProgressInitNull)
                        {
                            // The parent's child count is narrowed to short before it is stored as
                            // the total.
                            section.MainProgressTotalCount = (short)section.Parent.ChildrenCount;
                            section.ProgressInitEvent("", new PrintProgress(_preparingToRenderTxt, (section.MainProgressTotalCount * 7)));
                        }
                    }
                    if (section.MainProgressCount <= section.MainProgressTotalCount)
                    {
                        section.MainProgressCount += 1;
                        section.ProgressStepEvent("");
                    }
                }

                // Copies the updated counters back to the parent; the parent passes its values
                // into each child before recursing, so later siblings continue from the same
                // count.
                section.CopyProgressValuesTo(section.Parent);
            }
            // PROGRESS EVENT END

            var children = section.Children;
            // Sorting by Y makes index order follow vertical order, which the bottom-up loop and
            // its comparison with the next child depend on; the iterative pre-shift then runs on
            // this order before any overlap shifting.
            children.SortObjectsByY(true);
            section.PreShiftMoveIterativeSections();
            if (count > 1)
            {
                // The bottom child has no lower neighbour, so the loop below never treats it as
                // the current item; a section there is repositioned here so its size is settled
                // before the siblings above are compared with it.
                int bottomIdx = count - 1;
                Section s = children[bottomIdx] as Section;
                if (s != null)
                {

                    // *********************************************
                    // ************* PROGRESS EVENT ****************
                    // *********************************************

                    section.CopyProgressValuesTo(s);

                    // *********************************************
                    // *********************************************

                    s.RepositionTheChildren(doHorizIteration); //need to do this recursive before we work on this section
                }

                // Walks upward from the second-to-last child, comparing each child with the one
                // directly below it; because a shift also moves every child further down, pushes
                // from higher items carry already-settled lower items along.
                for (int i = count - 2; i > -1; i--)
                {
                    object curObj = children[i];

                    // init constants
                    float nextTop = 0;
                    // These defaults stay at zero when the current child is neither a Section nor
                    // a Token, giving it an empty rectangle.
                    float curTop = 0;
                    float curHeight = 0;
                    float curLeft = 0;

                    float curWidth = 0;
                    string curName = "";

                    // check for non token child sections (tables).  We need to recursively call this function so it can
                    // mvoe its child tokens accordingly before we use it in our height calculation
                    Section curSection = curObj as Section;
                    Token curToken = null;
                    if (curSection != null)
                    {
                        // OriginalHeight is recorded only while it is still zero, so repeated
                        // passes keep the first height seen instead of a grown one.
                        if (curSection.OriginalHeight == 0)
                        {
                            curSection.OriginalHeight = curSection.Height;
                        }

                        // *********************************************
                        // ************* PROGRESS EVENT ****************
                        // *********************************************

                        section.CopyProgressValuesTo(curSection);

                        // *********************************************
                        // *********************************************

                        curSection.RepositionTheChildren(doHorizIteration);

                        // Geometry is read after the recursive call, so a section whose children
                        // pushed it taller contributes its grown height to the overlap test.
                        curTop = curSection.Top;
                        curLeft = curSection.Left;
                        curHeight = curSection.Height;
                        curWidth = curSection.Width;
                        curName = curSection.Name;

                        if (curSection.DockToRight)
                        {
                            if (curSection.Parent != null)
                            {
                                // A right-docked section is moved so its right edge meets the
                                // parent's, e.g. parent width 8 and section width 3 give Left 5.
                                curLeft = curSection.Parent.Width - curSection.Width;
                                curSection.Left = curLeft;
                            }
                        }
                    }
                    else
                    {
                        // else check for a sigle token
                        curToken = curObj as Token;
                        // An eval token as the current child skips the whole comparison with its
                        // lower neighbour and all docking for this step.
                        if (curToken != null && curToken.IsEvalToken)
                        {
                            // skip this token and dont run any of our processing
                            continue;
                        }
                    }

                    // check the next one.
                    if ((i + 1) < count)
                    {
                        TokenBase nextObj = children[i + 1];

                        Section nextSection = nextObj as Section;
                        Token nextToken = null;

                        if (nextSection != null)
                        {
                            // *********************************************
                            // ************* PROGRESS EVENT ****************
                            // *********************************************

                            section.CopyProgressValuesTo(nextSection);

                            // *********************************************
                            // *********************************************
                            nextTop = nextSection.Top;

                            // The lower neighbour is docked the same way before its position is
                            // used in the comparison.
                            if (nextSection.DockToRight)
                            {
                                if (nextSection.Parent != null)
                                {
                                    float newLeft = nextSection.Parent.Width - nextSection.Width;
                                    nextSection.Left = newLeft;
                                }
                            }
                        }
                        else
                        {
                            nextToken = nextObj as Token;
                            // An eval token below the current child likewise skips the comparison
                            // for this pair.
                            if (nextToken != null && nextToken.IsEvalToken)
                            {
                                // skip this token
                                continue;
                            }
                        }

                        // dont check a null set
                        if ((curToken != null) && (nextToken != null))
                        {
                            // Two plain tokens are never shifted against each other; only pairs
                            // involving at least one section can push children down.
                            continue;
                        }

                        if (nextToken != null)
                        {
                            nextTop = nextToken.Top;

                            if (nextToken.DockToRight)
                            {
                                if (nextToken.Parent != null)
                                {
                                    if (nextToken.Parent != null)
                                    {
                                        // Right-docked line tokens are stretched to reach the
                                        // parent's right edge instead of being moved, e.g. Left 1
                                        // in a parent of width 8 gives Width 7; other tokens keep
                                        // their width and move so their right edge sits on the
                                        // parent's.
                                        if (nextToken is LineToken)
                                        {
                                            nextToken.Width = nextToken.Parent.Width - nextToken.Left;
                                        }
                                        else
                                        {
                                            nextToken.Left = nextToken.Parent.Width - nextToken.Width;
                                        }
                                    }
                                }
                            }
                        }

                        if (curToken != null)
                        {
                            curTop = curToken.Top;
                            curLeft = curToken.Left;
                            curHeight = curToken.Height;
                            curWidth = curToken.Width;
                            curName = curToken.Name;

                            if (curToken.DockToRight)
                            {
                                if (curToken.Parent != null)
                                {
                                    if (curToken is LineToken)
                                    {
                                        // Same docking rule for the current token; the local width
                                        // or left is updated too so the rectangle below uses the
                                        // docked values.
                                        curWidth = curToken.Parent.Width - curToken.Left;
                                        curToken.Width = curWidth;
                                    }
                                    else
                                    {
                                        curLeft = curToken.Parent.Width - curToken.Width;
                                        curToken.Left = curLeft;
                                    }
                                }
                            }
                        }


                        // Built after docking, so the overlap tests below use the docked Left and
                        // Width.
                        RectangleF curObjRect = new RectangleF(curLeft, curTop, curWidth, curHeight);

                        if (curSection != null && curSection.HorizontalIteration && doHorizIteration)
                        {
                            // A horizontally iterating section skips the overlap shift; the loop
                            // resumes from the index HorizontallyIterate returns, which the loop's
                            // decrement then moves one step up.
                            i = section.HorizontallyIterate(section.Children, i);
                        }
                        else
                        {
                            // check to see if the current or next objects are collapsed and that there is token overlap

                            float curBottom = curTop + curHeight;
                            // Shifting is only considered when the current or the next child is a
                            // section, and only when the current bottom reaches more than 0.0001
                            // past the next top, so touching items or a rounding-sized gap move
                            // nothing.
                            if ((curSection != null) || (nextSection != null))
                            {
                                // compute the amount to shift the objects
                                // have to make sure we do this just based on whitespace
                                if (curBottom - nextTop > 0.0001)
                                {
                                    // Example: current Top 10 and Height 30 give a bottom of 40;
                                    // with the next Top at 35 every affected child moves down 5.
                                    float shiftAmt = ((curHeight + curTop) - nextTop);

                                    if (shiftAmt < 0) shiftAmt = 0; // don't move things up

                                    RectangleF compareRect = curObjRect;
                                    string curName1 = curName;
                                    bool foundFirstOverlap = false;
                                    // a full width section shifts everything below it
                                    if (curSection != null && curSection.Parent != null)
                                    {
                                        // A current section as wide as its parent pushes every
                                        // child below it down. Otherwise only children overlapping
                                        // the comparison rectangle move, until the first overlap
                                        // with a differently named child turns on shifting for all
                                        // the rest.
                                        foundFirstOverlap = curSection.Width == curSection.Parent.Width;
                                    }
                                    // do comparison

                                    // bottom set
                                    for (int j = i + 1; j < count; j++)
                                    {
                                        TokenBase tkn = children[j];
                                        string tokenName = tkn.Name;
                                        RectangleF tknRect = tkn.ToRectangleF();
                                        // Once foundFirstOverlap is set the intersection test is
                                        // skipped and every remaining child is moved.
                                        bool rectanglesIntersect = foundFirstOverlap ? false : RectanglesIntersect(compareRect, tknRect);

                                        // NOTE
                                        // The first rectsIntersect condition handles new tokens being shifted after finding overlap once.
                                        // The second rectanglesIntersect handles tokens before overlap is found.
                                        if ((foundFirstOverlap) || (rectanglesIntersect))
                                        {
                                            // A child with the same name as the comparison item is
                                            // moved when it intersects but does not turn on
                                            // shifting for later children; only a differently
                                            // named intersecting child does.
                                            if ((rectanglesIntersect) && (tokenName != curName1))
                                            {
                                                foundFirstOverlap = true;

                                            }

                                            // move the token/section over by the same amount.
                                            tkn.Top += shiftAmt;
                                            // The local rectangle moves with the child so that, if
                                            // it is a section, the children after it are compared
                                            // against its shifted position.
                                            tknRect.Y = (shiftAmt + tknRect.Y);

                                            if (!section.SizeToContents)
                                            {
                                                // Unless the section sizes to its contents, its
                                                // Height grows by the shift once for every child
                                                // moved, e.g. three children moved by 5 add 15.
                                                section.Height = section.Height + shiftAmt;
                                            }

                                        }

                                        // a section becomes the new rectangle to compare against
                                        if (tkn as Section != null)
                                        {
                                            // Every later section, moved or not, becomes the new
                                            // comparison rectangle, so overlaps cascade down
                                            // through stacked sections.
                                            compareRect = tknRect;
                                            curName1 = tokenName;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else if (section.ChildrenCount == 1)
            {
                // With a single child, a section child is still repositioned recursively; it is
                // given the progress events rather than the counter values.
                Section onlyChild = children[0] as Section;
                if (onlyChild != null)
                {
                    // *********************************************
                    // ************* PROGRESS EVENT ****************
                    // *********************************************

                    section.CopyProgressEventsTo(onlyChild);

                    // *********************************************
                    // *********************************************
                    onlyChild.RepositionTheChildren(doHorizIteration);
                }
                else
                {
                    Token onlyTokenChild = children[0] as Token;
                    // A lone token is only docked to the right edge, and an eval token is left as
                    // it is.
                    if (!onlyTokenChild.IsEvalToken)
                    {
                        if (onlyTokenChild.DockToRight)
                        {
                            if (onlyTokenChild.Parent != null)
                            {
                                if (onlyTokenChild is LineToken)
                                {
                                    onlyTokenChild.Width = onlyTokenChild.Parent.Width - onlyTokenChild.Left;
                                }
                                else
                                {
                                    onlyTokenChild.Left = onlyTokenChild.Parent.Width - onlyTokenChild.Width;
                                }
                            }
                        }
                    }
                }
            }
            //has to be done at the end or it will mess up the repositioning
            float newHeight = Section.TotalHeight(children);
            // Height is only ever raised to the children's total height, never reduced; this runs
            // after all shifting so it covers the final positions.
            if (section.Height < newHeight)
            {
                section.Height = newHeight;
            }
        }

        /// <summary>
        /// Checks whether the rectangles of two tokens intersect.
        /// </summary>
        /// <param name="tokA"></param>
        /// <param name="tokB"></param>
        /// <returns></returns>
        public static bool RectanglesIntersect(TokenBase tokA, TokenBase tokB)
        {
            // Convenience overload that compares the two tokens' rectangles with the rules below.
            return RectanglesIntersect(tokA.ToRectangleF(), tokB.ToRectangleF());
        }

        /// <summary>
        /// Checks whether two rectangles intersect or overlap horizontally with the first one below the second.
        /// </summary>
        /// <param name="rectA"></param>
        /// <param name="rectB"></param>
        /// <returns></returns>
        public static bool RectanglesIntersect(RectangleF rectA, RectangleF rectB)
        {
            bool rectanglesIntersect = false;
            // True when the rectangles overlap and A's bottom compares greater than B's top under
            // SysMath.CompareFloats; failing that, true when A starts lower than B and either left
            // edge lies strictly inside the other's horizontal span, even with a vertical gap
            // between them.
            if ((rectA.IntersectsWith(rectB)) &&
                (SysMath.CompareFloats(rectA.Y + rectA.Height, rectB.Y) >= 1))
            {
                rectanglesIntersect = true;
            }
            else if (rectA.Y > rectB.Y)
            {
                // Example: A at X 0, Width 100, Y 50 and B at X 20, Y 10: A is lower and B's left
                // 20 lies inside 0..100, so this is true. Equal left edges fail here because both
                // comparisons are strict.
                if (((rectB.X > rectA.X) && (rectB.X < (rectA.X + rectA.Width))) ||
                    ((rectA.X > rectB.X) && (rectA.X < (rectB.X + rectB.Width))))
                {
                    rectanglesIntersect = true;
                }
            }
            return rectanglesIntersect;
        }

        /// <summary>
        /// This function will compute the height of the entire section based on the starting y points of the children and the total height
        /// of the children
        /// </summary>
        /// <returns></returns>
        public static float TotalHeight(this Section section)
        {
            // Delegates to the children list's TotalHeight, so the result depends only on the
            // children, not on the section's current Height.
            return section.Children.TotalHeight();
        }

        public static bool HasVariation(this Section sec)
        {
            // A section named BODY never counts by its own flag, but its descendants are still
            // searched. Child sections are searched recursively, numeric tokens count through
            // their own IsVariation flag, and the first hit returns true.
            if (sec.IsVariation && sec.Name != "BODY")
            {
                return true;
            }
            else
            {
                // recursively check to see if this is a variation

                foreach (TokenBase t in sec.Children)
                {
                    Section tAsSec = t as Section;
                    if (tAsSec != null)
                    {
                        if (tAsSec.HasVariation())
                        {
                            return true;
                        }
                        continue;
                    }
                    else
                    {
                        NumericToken tAsNumeric = t as NumericToken;
                        if (tAsNumeric != null)
                        {
                            if (tAsNumeric.IsVariation)
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        public static bool HasEBRCB(this Section sec)
        {
            // Same search as HasVariation, except only the IsEBRCB flags of sections are
            // inspected; tokens never make the result true.
            if (sec.IsEBRCB && sec.Name != "BODY")
            {
                return true;
            }
            else
            {
                // recursively check to see if this is an EBRCB
                foreach (TokenBase t in sec.Children)
                {
                    Section tAsSec = t as Section;
                    if (tAsSec != null)
                    {
                        if (tAsSec.HasEBRCB())
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        public static void PreProcess(this Section s, string cultureName)
        {
            // Markers hold the indices of the Begin and End control tokens in children, with -1
            // meaning not yet seen; the counter numbers the sticky blocks made in this section,
            // starting at 1.
            int stickyStartIdx = -1;
            int stickyEndIdx = -1;
            int stickyBlockCounter = 1;

            List<TokenBase> children = s.Children;

            // sort section children by the Y, in numeric order
            children.SortObjectsByYX();

            // remove all eval tokens and extract the sticky block.
            for (int i = 0; i < s.ChildrenCount; i++)
            {
                TokenBase child = children[i];

                // remove any eval tokens
                Token c = child as Token;
                if (c != null && c.IsEvalToken)
                {
                    // Together with the decrement, the element that slides into this index is
                    // examined next, so consecutive eval tokens are all removed.
                    children.RemoveAt(i);
                    i--;    // removed token's index now gets another turn at the loop
                    continue;
                }
                else
                {

                    // check our control tags

                    ControlToken ct = child as ControlToken;

                    if (ct != null)
                    {
                        switch (ct.TypeOfControl)
                        {
                            case ControlType.Begin:
                                // Only the first Begin is kept; further Begins before a matching
                                // End are ignored.
                                if (stickyStartIdx == -1)
                                {
                                    stickyStartIdx = i;
                                }
                                break;
                            case ControlType.End:
                                // An End is accepted only when an earlier Begin is held and no End
                                // has been taken yet; any other End drops both markers and
                                // abandons that pair.
                                if (stickyEndIdx == -1 && stickyStartIdx > -1 && stickyStartIdx < i)
                                {
                                    stickyEndIdx = i;
                                }
                                else
                                {
                                    // invalid block structure, reset markers
                                    stickyStartIdx = -1;
                                    stickyEndIdx = -1;
                                }
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        // recursively call this funciton until we hit the children
                        Section childSection = child as Section;
                        if (childSection != null)
                        {
                            // Child sections are preprocessed when first passed, before any sticky
                            // block that later takes them in is built, so their own eval tokens
                            // and sticky blocks are handled first.
                            childSection.PreProcess(cultureName);
                        }
                    }

                    // reset the markers when the end marker comes before the start marker
                    if (stickyEndIdx != -1 && stickyEndIdx < stickyStartIdx)
                    {
                        stickyStartIdx = -1;
                        stickyEndIdx = -1;
                    }

                    // extract the sticky block
                    if (stickyStartIdx > -1 && stickyEndIdx > -1)
                    {
                        // The block takes the Begin token's GroupID, read while that control token
                        // is still in the list.
                        int coditionID = ((ControlToken)children[stickyStartIdx]).GroupID;

                        // remove the start and end control tokens
                        float stickyBlockTop = children[stickyStartIdx].Top;

                        // End is removed before Begin so the Begin index stays valid; losing both
                        // shifts the tokens between them back by one. Example: Begin at 2 and End
                        // at 6 leave the inner tokens at 2 to 4, which is the range the move loop
                        // walks.
                        children.RemoveAt(stickyEndIdx);
                        children.RemoveAt(stickyStartIdx);

                        // the start setion will be removed
                        stickyEndIdx = stickyEndIdx - 2;

                        // create a new section as the "sticky block"
                        Section stickyBlock = new Section(s.OrientationData)
                        {
                            IsIterative = false,
                            GroupID = coditionID,
                            SuppressIfEmpty = false,
                            KeepTogether = true, //only keep the tokens in the block together.
                            Name = "STICKY_BLOCK_ " + stickyBlockCounter,
                            Top = stickyBlockTop,
                            IsLogicalSection = true,
                            Width = s.Width
                        };
                        // The description is set for the given culture; the Name carries the same
                        // counter.
                        stickyBlock.SetDescription(cultureName, "Sticky Block " + stickyBlockCounter);
                        stickyBlockCounter++;

                        // move the tokens inside the sticky blocks to the new section

                        for (int j = stickyEndIdx; j >= stickyStartIdx; j--)
                        {
                            // Tokens are taken from the highest index down so removals don't
                            // disturb indices still to visit; they arrive in the block in reverse
                            // order and are re-sorted by Y below.
                            stickyBlock.Children.Add(children[j]);
                            children.RemoveAt(j);
                        }

                        if (stickyBlock.ChildrenCount > 0)
                        {
                            // make the children in the block relative to the container section
                            stickyBlock.Children.SortObjectsByY(true);
                            foreach (TokenBase b in stickyBlock.Children)
                            {
                                // Example: a token at Top 12 in a block whose Top, copied from the
                                // Begin token, is 10 ends up at Top 2.
                                b.Top = b.Top - stickyBlock.Top;
                            }

                            // set the height of the block to the height of the children
                            stickyBlock.Height = stickyBlock.Children.TotalHeight();


                            // place the sticky block where the start coondition tag was
                            children.Insert(stickyStartIdx, stickyBlock);

                            // adjust the i counter so that we don't skip one of the normal children
                            i = stickyStartIdx;

                            // reset dual marker markers
                            stickyStartIdx = -1;
                            // Both markers are cleared so a following Begin/End pair in the same
                            // section can form the next block.
                            stickyEndIdx = -1;
                        }
                    }
                }
            }

        }

        public static List<RepError> CheckBadItems(this Section s, List<RepErrorEnum> toTest)
        {
            // Collects errors only for the kinds listed in toTest; an empty list means nothing was
            // found. Errors from child sections are appended in child order as they are reached.
            List<RepError> returnedList = new List<RepError>();

            if (toTest.Contains(RepErrorEnum.SectionHeader))
            {
                if (s.SectionHeader != null)
                {
                    // A section header taller than 4 is reported, and only in that case are the
                    // header's own items checked as well.
                    if (s.SectionHeader.Height > 4)
                    {
                        returnedList.Add(new RepError(RepErrorEnum.SectionHeader, "Section header too large - " + s.Name));
                        returnedList.AddRange(s.SectionHeader.CheckBadItems(toTest));
                    }
                }
            }

            if (toTest.Contains(RepErrorEnum.NoChildren))
            {
                // the section must have a child to render something
                // or be marked as a custom section or specia section
                if (!SpecialSectionNames.IsSpecialSection(s) && !s.CustomSection && !s.HasEmbeddedPdf(false) && s.Children.Count == 0)
                {
                    returnedList.Add(new RepError(RepErrorEnum.NoChildren, "Section has no children - " + s.Name));
                }
            }

            // Holds the names of non-eval tokens directly in this section, so duplicates are found
            // per section and not across nested sections; the first occurrence is recorded and
            // each later repeat is reported.
            List<string> tokenNames = new List<string>(s.Children.Count);

            for (int j = 0; j < s.Children.Count; j++)
            {
                Section childSec = s.Children[j] as Section;
                if (childSec != null)
                {
                    returnedList.AddRange(childSec.CheckBadItems(toTest));
                }
                else
                {
                    Token childTkn = s.Children[j] as Token;
                    if (childTkn != null)
                    {
                        if (childTkn.IsEvalToken == false)
                        {
                            string actualName = childTkn.Name;

                            if (toTest.Contains(RepErrorEnum.DuplicateName))
                            {
                                // check the tokens we pervously added to see if this token is already there
                                if (tokenNames.Contains(actualName))
                                {
                                    returnedList.Add(new RepError(RepErrorEnum.DuplicateName, "Section has duplicate token name - " + actualName + " - " + s.Name));
                                }
                                else
                                {
                                    // add the name to the list to test again later
                                    tokenNames.Add(actualName);
                                }
                            }
                            if (toTest.Contains(RepErrorEnum.TokenNoHeight))
                            {
                                // Heights and widths below 0.0001 count as missing, so tiny
                                // positive sizes are reported as well as zero.
                                if (SysMath.CompareDoubles(childTkn.Height, 0.0001) < 0)
                                {
                                    returnedList.Add(new RepError(RepErrorEnum.TokenNoHeight, "Token has no height - " + actualName));
                                }
                            }
                            if (toTest.Contains(RepErrorEnum.TokenNoWidth))
                            {
                                if (SysMath.CompareDoubles(childTkn.Width, 0.0001) < 0)
                                {
                                    returnedList.Add(new RepError(RepErrorEnum.TokenNoWidth, "Token has no width - " + actualName));
                                }
                            }
                            if (toTest.Contains(RepErrorEnum.TokenNegLeft))
                            {
                                if (SysMath.CompareDoubles(childTkn.Left, 0) < 0)
                                {
                                    returnedList.Add(new RepError(RepErrorEnum.TokenNegLeft, "Token has negative left - " + actualName));
                                }
                            }
                            if (toTest.Contains(RepErrorEnum.TokenNegTop))
                            {
                                if (SysMath.CompareDoubles(childTkn.Top, 0) < 0)
                                {
                                    returnedList.Add(new RepError(RepErrorEnum.TokenNegTop, "Token has negative top - " + actualName));
                                }
                            }

                            if (toTest.Contains(RepErrorEnum.TokenOffBottom))
                            {
                                // Example: Top 3 and Height 2 in a section of Height 4 produce the
                                // message text "[3 + 2 > 4]".
                                if (SysMath.CompareDoubles((childTkn.Top + childTkn.Height), s.Height) > 0)
                                {
                                    returnedList.Add(new RepError(RepErrorEnum.TokenOffBottom, string.Format("Token is off the section via bottom edge [{0} + {1} > {2}]-{3} ", childTkn.Top, childTkn.Height, s.Height, actualName)));
                                }
                            }
                            if (toTest.Contains(RepErrorEnum.TokenOffRight))
                            {
                                if (SysMath.CompareDoubles((childTkn.Left + childTkn.Width), s.Width) > 0)
                                {
                                    returnedList.Add(new RepError(RepErrorEnum.TokenOffRight, string.Format("Token is off the section via right edge [{0} + {1} > {2}]-{3} ", childTkn.Left, childTkn.Width, s.Width, actualName)));
                                }
                            }

                            if (toTest.Contains(RepErrorEnum.ResStringNotFound))
                            {
                                // test the token's default text
                                LabelToken labelTkn = childTkn as LabelToken;
                                if (labelTkn != null)
                                {
                                    MultiLangString txtToTest = labelTkn.Text;

                                    try
                                    {
                                        // Label text is resolved for en-US only and the result is
                                        // discarded; any exception raised becomes an error
                                        // carrying its message.
                                        Report.GetDisplayString(txtToTest, "en-US");
                                    }
                                    catch (Exception ex)
                                    {
                                        returnedList.Add(new RepError(RepErrorEnum.ResStringNotFound, "String not found - " + labelTkn.Text + "\n\n" + ex.Message));
                                    }
                                }
                            }


                        }
                    }

                }
            }

            return returnedList;
        }
        #endregion

        /// <summary>
        /// Progress text for the init event, read once from the resource strings.
        /// </summary>
        private static readonly string _preparingToRenderTxt = RS.SECTION_PREPARING_TO_RENDER;

    }
    /// <summary>
    /// Report token for a sketch image; its settings live in a SketchCallbackParams object, and
    /// each property below reads or writes that object.
    /// </summary>
    public class SketchToken : Token
    {
        private SketchCallbackParams _scp;
        public SketchToken(OrientationData orientationData) : base(orientationData)
        {
            Type = TOKEN_TYPE.Sketch;
        }

        public SketchToken(bool userCreated, OrientationData orientationData) : base(orientationData)
        {
            Type = TOKEN_TYPE.Sketch;
            UserCreated = userCreated;
        }

        public SketchCallbackParams SCP
        {
            // The params object is created on first access with all numbers zero and
            // SecondEstimate false, so reading any property before a set returns these defaults.
            get { return _scp ?? (_scp = new SketchCallbackParams(0, 0, 0, 0, 0, 0, 0, 0, false, 0, 0)); }
        }

        public double RecHeight
        {
            get { return SCP.RecHeight; }
            set { SCP.RecHeight = value; }
        }

        public double RecWidth
        {
            get { return SCP.RecWidth; }
            set { SCP.RecWidth = value; }
        }

        public int DocIdx
        {
            get { return SCP.DocIdx; }
            set { SCP.DocIdx = value; }
        }

        public int ImageType
        {
            get { return SCP.ImageType; }
            set { SCP.ImageType = value; }
        }

        public int PageIdx
        {
            get { return SCP.PageIdx; }
            set { SCP.PageIdx = value; }
        }

        public long ItemID
        {
            get { return SCP.ItemID; }
            set { SCP.ItemID = value; }
        }

        public long LevelID
        {
            get { return SCP.LevelID; }
            set { SCP.LevelID = value; }
        }

        public long RoofGroupID
        {
            get { return SCP.RoofGroupID; }
            set { SCP.RoofGroupID = value; }
        }

        public long StructID
        {
            get { return SCP.StructID; }
            set { SCP.StructID = value; }
        }

        public uint SketchFlags
        {
            get { return SCP.SketchFlags; }
            set { SCP.SketchFlags = value; }
        }

        public bool SecondEstimate
        {
            get { return SCP.SecondEstimate; }
            set { SCP.SecondEstimate = value; }
        }

        protected void CopyValues(SketchToken t)
        {
            // Base token values are copied first, then every sketch setting goes through the
            // target's properties, creating its params object if needed.
            base.CopyValues(t);

            t.RecHeight = this.RecHeight;
            t.RecWidth = this.RecWidth;
            t.DocIdx = this.DocIdx;
            t.ImageType = this.ImageType;
            t.PageIdx = this.PageIdx;
            t.ItemID = this.ItemID;
            t.LevelID = this.LevelID;
            t.RoofGroupID = this.RoofGroupID;
            t.StructID = this.StructID;
            t.SketchFlags = this.SketchFlags;
            t.SecondEstimate = this.SecondEstimate;
        }

        public override TokenBase Copy()
        {
            // The copy is built with this token's OrientationData and receives every sketch
            // setting through CopyValues.
            SketchToken t = new SketchToken(OrientationData);

            CopyValues(t);

            return t;
        }

        public void PopulateFromLookup(SketchToken relatedToken)
        {
            // Same set of fields as CopyValues but in the other direction, pulling the values from
            // the related token into this one.
            base.PopulateFromLookup(relatedToken);

            this.RecHeight = relatedToken.RecHeight;
            this.RecWidth = relatedToken.RecWidth;
            this.DocIdx = relatedToken.DocIdx;
            this.ImageType = relatedToken.ImageType;
            this.PageIdx = relatedToken.PageIdx;
            this.ItemID = relatedToken.ItemID;
            this.LevelID = relatedToken.LevelID;
            this.RoofGroupID = relatedToken.RoofGroupID;
            this.StructID = relatedToken.StructID;
            this.SketchFlags = relatedToken.SketchFlags;
            this.SecondEstimate = relatedToken.SecondEstimate;
        }

        public string ConvertToString()
        {
            // Text form of the sketch settings; SetProperties reads the same form back into the
            // existing params object, and the format is the one SketchCallbackParams defines.
            return SCP.ConvertToString();
        }

        public void SetProperties(string scpString)
        {
            SCP.PopulateFromString(scpString);
        }
    }

    /// <summary>
    /// Holds the sketch settings of a SketchToken alongside the TokenPO data loaded from it.
    /// </summary>
    public class SketchTokenPO : TokenPO
    {
        private SketchCallbackParams _scp = null;

        public bool IsTokenEmpty
        {
            get
            {
                // Example: RecHeight 5, RecWidth 0 and an empty CurrentValue count as empty; the
                // same sizes with any non-empty CurrentValue do not.
                return (
                    ((SysMath.CompareDoubles(RecHeight, 0) == 0)
                        || (SysMath.CompareDoubles(RecWidth, 0) == 0)
                        || (ImageType == 0))
                    && (String.IsNullOrEmpty(CurrentValue))
                );
            }
        }
        public double RecHeight
        {
            get { return SCP.RecHeight; }
            set { SCP.RecHeight = value; }
        }

        public double RecWidth
        {
            get { return SCP.RecWidth; }
            set { SCP.RecWidth = value; }
        }

        public int DocIdx
        {
            get { return SCP.DocIdx; }
            set { SCP.DocIdx = value; }
        }

        public long StructID
        {
            get { return SCP.StructID; }
            set { SCP.StructID = value; }
        }

        public int ImageType
        {
            get { return SCP.ImageType; }
            set { SCP.ImageType = value; }
        }

        public int PageIdx
        {
            get { return SCP.PageIdx; }
            set { SCP.PageIdx = value; }
        }

        public long ItemID
        {
            get { return SCP.ItemID; }
            set { SCP.ItemID = value; }
        }

        public uint SketchFlags
        {
            get { return SCP.SketchFlags; }
            set { SCP.SketchFlags = value; }
        }

        public bool SecondEstimate
        {
            get { return SCP.SecondEstimate; }
            set { SCP.SecondEstimate = value; }
        }

        public long LevelID
        {
            get { return SCP.LevelID; }
            set { SCP.LevelID = value; }
        }

        public long RoofGroupID
        {
            get { return SCP.RoofGroupID; }
            set { SCP.RoofGroupID = value; }
        }

        public SketchCallbackParams SCP
        {
            // Lazily created with the same zero defaults as in SketchToken when nothing has been
            // loaded.
            get { return _scp ?? (_scp = new SketchCallbackParams(0, 0, 0, 0, 0, 0, 0, 0, false, 0, 0)); }
        }

        public SketchTokenPO()
        {

        }

        public SketchTokenPO(SketchToken t, List<System.Drawing.Color> colorTable, List<System.Drawing.Font> fontTable)
        {
            //initialize internal values
            this.LoadFromSketchToken(t, colorTable, fontTable);
        }

        public void LoadFromSketchToken(SketchToken t, List<System.Drawing.Color> colorTable, List<System.Drawing.Font> fontTable)
        {
            this.LoadFromToken(t, colorTable, fontTable);
            // Replaces any existing params with a new object built from the token's values after
            // the base token data is loaded. The constructor's argument order differs from the
            // property order: StructID comes before SketchFlags, and LevelID and RoofGroupID come
            // last.
            _scp = new SketchCallbackParams(t.RecHeight, t.RecWidth, t.DocIdx, t.ImageType, t.PageIdx, t.ItemID, t.StructID, t.SketchFlags, t.SecondEstimate, t.LevelID, t.RoofGroupID);
        }
    }
}
