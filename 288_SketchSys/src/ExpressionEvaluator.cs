/*
 * Rewrites sum expressions using named macros, where a Macro is an id standing for the sum of its
 * Variables. Expand substitutes each macro id with its parenthesised variable sum, working from
 * the most recently created macro back to the first. Simplify goes the other way. InternalSimplify
 * tokenizes the text, recursing into each parenthesised group, and tags each token as destructive
 * when a product, quotient, minus or kept paren group binds it. SimplifySubExpression then
 * replaces each complete set of free summands with its macro id. CleanupCalc finally drops
 * operators around zero or empty operands and trims stray operators from the ends.
 */
using Sketch.Interface.Extras;
using System.Collections.Generic;
using System.Text;
using System.Threading;

namespace Sketch.Sys
{
    /// <summary>
    /// Holds one variable name, which SimplifySubExpression compares against token text by exact
    /// string equality.
    /// </summary>
    public class Variable
    {
        private readonly string _id;
        public Variable(string id) => _id = id;
        public string Id => _id;
    }

    /// <summary>
    /// Names a sum of variables: the id is what Expand replaces and what SimplifySubExpression
    /// emits, and the variables, in insertion order, are the summands it looks for.
    /// </summary>
    public class Macro
    {
        private readonly string _id;
        public string Id => _id;
        /// <summary>
        /// ToArray builds a fresh array on every access, so callers cannot change the internal list
        /// through it and pay one copy per read.
        /// </summary>
        public Variable[] Vars => _vars.ToArray();

        private readonly List<Variable> _vars = new List<Variable>();
        
        public Macro(string id) => _id = id;
        /// <summary>
        /// Duplicates are not filtered, so adding the same name twice gives two Variable entries.
        /// </summary>
        public void AddVariable(string var) => _vars.Add(new Variable(var));
        public void AddVariables(List<string> vars)
        {
            foreach(var v in vars)
                AddVariable(v);
        }

        // returns "(var_0 + var_1 + ... + var_n)"; e.g. "(var)", or "" when _vars.Count == 0
        public string FormattedVariableList()
        {
            if(_vars.Count == 0) return "";
            var ret = "(";
            for (var i = 0; i < _vars.Count; i++)
            {
                ret += _vars[i].Id;
                if(i < _vars.Count-1)
                    ret += " + ";
            }
            ret += ")";
            return ret;
        }
    }

    public class ExpressionEvaluator
    {
        /// <summary>
        /// Holds macros in creation order; Expand walks the list backwards and
        /// SimplifySubExpression walks it forwards.
        /// </summary>
        private List<Macro> _macros = new List<Macro>();

        /// <summary>
        /// One token of the flattened expression. Tok is its kind and Id its text. Destructive
        /// marks a token bound to a neighbour, which macro matching must not take out as a free
        /// summand. Remove marks a token chosen for deletion by SimplifySubExpression.
        /// </summary>
        private struct KeyValue
        {
            public readonly Tokenizer.TOKEN Tok;
            public readonly string Id;
            public readonly bool Destructive;
            public readonly bool Remove;
            public KeyValue(Tokenizer.TOKEN tok, string id, bool destructive, bool remove = false)
            {
                Tok = tok;
                Id = id;
                Destructive = destructive;
                Remove = remove;
            }
        }
        /// <summary>
        /// These characters are trimmed from both ends of CleanupCalc's result; '-' is absent, so a
        /// leading minus keeps its sign.
        /// </summary>
        private static char[] SYMBOL_ARRAY = "+/*%".ToCharArray();

        /// <summary>
        /// The argument becomes the macro id; variables are added afterwards on the returned Macro,
        /// which this evaluator keeps referencing.
        /// </summary>
        public Macro CreateMacro(string var)
        {
            var macro = new Macro(var);
            _macros.Add(macro);
            return macro;
        }

        public string Expand(string expr)
        {
            // Later macros expand first so that their output can still be expanded by earlier
            // ones: with A made from x,y and then B from A,z, "B" first becomes "(A + z)", and on
            // the next pass the A inside is replaced by A's variable list.
            for(var i = _macros.Count-1; i >= 0; i--)
            {
                var macro = _macros[i];
                var expanded = new StringBuilder();
                var tok = new Tokenizer(expr);
                var curToken = tok.GetNext();
                while (curToken != Tokenizer.TOKEN.TK_END)
                {
                    var curSet = false;
                    // The comparison is against the whole token text; a macro with no variables
                    // turns its id into an empty string.
                    if(curToken == Tokenizer.TOKEN.TK_IDENTIFIER && tok.TokenAsStr == macro.Id)
                    {
                        expanded.Append(macro.FormattedVariableList());
                        curSet = true;
                    }
                    if(!curSet)
                        expanded.Append(tok.TokenAsStr);
                    curToken = tok.GetNext();
                }
                expr = expanded.ToString();
            }

            return expr;
        }

        /// <summary>
        /// Example: with a macro S of a and b, "a+b+c" comes out of InternalSimplify as "S+c"
        /// before cleanup.
        /// </summary>
        public string Simplify(string expr)
        {
            var simplified = InternalSimplify(expr);
            return CleanupCalc(simplified);
        }

        //internal because I don't want to take this action for IEvaluator 
        internal string InternalSimplify(string expr)
        {
            var tokens = new List<KeyValue>();
            var tok = new Tokenizer(expr);
            var curToken = tok.GetNext();
            while(curToken != Tokenizer.TOKEN.TK_END)
            {
                if (curToken == Tokenizer.TOKEN.TK_OPEN_PAREN)
                {
                    // need to recursively call to handle things like:
                    // (a(b(c)d)e)
                    var open = tok.CurrentIndex;
                    // open is the tokenizer position just past the '(', so the inner text is
                    // expr[open..close); for "(a(b)c)" open is 1, the nested pair is skipped and
                    // close is 6.
                    var close = MatchingCloseParen(open, expr);
                    // The inner text is simplified first, so nested groups resolve innermost-out
                    // before this level tags its tokens.
                    var subIds = InternalSimplify(expr.Substring(open, close - open));
                    var currentId = expr.Substring(open, close - open);
                    // string.Replace throws on an empty old value, so an empty "()" is skipped;
                    // otherwise every occurrence of the inner text in expr is replaced, not only
                    // this one.
                    if (currentId.Length > 0)
                        expr = expr.Replace(currentId, subIds);
                    // The text may have changed length, so the tokenizer is rebuilt and the
                    // matching ')' is found again on the new text.
                    tok = new Tokenizer(expr);
                    
                    close = MatchingCloseParen(open, expr);
                    // The neighbours of the whole group decide whether it is destructive:
                    // prevToken is the last token already collected, and nextToken is peeked past
                    // the ')' through scratch variables.
                    var prevToken = tokens.Count == 0 ? Tokenizer.TOKEN.TK_END : tokens[tokens.Count-1].Tok;
                    var tempTokIdx = close+1;
                    int numTmpLeftParens = -1;
                    string tmpLeftParen = "";
                    var nextToken = tok.PeekAhead( ref tempTokIdx, ref numTmpLeftParens, ref tmpLeftParen );
                    // Example: in "2(a+b)" the group follows a number, so every token inside is
                    // marked destructive and no macro can absorb a or b.
                    var isDestructive = IsDestructive(prevToken, nextToken);
                    var subKvs = new List<KeyValue>();
                    var idCount = 0;
                    // Rewinds one position so that the walk below rereads the '(' itself and ends
                    // once the ')' at close has been read.
                    tok.CurrentIndex = open-1;
                    while(tok.CurrentIndex <= close)
                    {
                        var curTok = tok.GetNext();
                        var curPrev = tok.PeekBack();
                        var curNext = tok.PeekAhead();
                        if (curTok == Tokenizer.TOKEN.TK_OPEN_PAREN)
                        {
                            // An explicit "*" is inserted before a '(' that follows an identifier
                            // or number, and after a ')' that precedes one. These paren tokens
                            // skip the idCount increment and the arithmetic check below.
                            if (curPrev == Tokenizer.TOKEN.TK_IDENTIFIER || curPrev == Tokenizer.TOKEN.TK_NUMBER)
                            {
                                subKvs.Add(new KeyValue(Tokenizer.TOKEN.TK_MULT_OP, "*", isDestructive));
                                subKvs.Add(new KeyValue(curTok, tok.TokenAsStr, isDestructive));
                                continue;
                            }
                        }

                        if (curTok == Tokenizer.TOKEN.TK_CLOSE_PAREN)
                        {
                            if (curNext == Tokenizer.TOKEN.TK_IDENTIFIER || curNext == Tokenizer.TOKEN.TK_NUMBER)
                            {
                                subKvs.Add(new KeyValue(curTok, tok.TokenAsStr, isDestructive));
                                subKvs.Add(new KeyValue(Tokenizer.TOKEN.TK_MULT_OP, "*", isDestructive));
                                continue;
                            }
                        }

                        // idCount counts the group's non-paren tokens, nested ones included;
                        // inserted "*" tokens are not counted.
                        if (curTok != Tokenizer.TOKEN.TK_OPEN_PAREN && curTok != Tokenizer.TOKEN.TK_CLOSE_PAREN)
                            ++idCount;

                        prevToken = subKvs.Count == 0 ? Tokenizer.TOKEN.TK_END : subKvs[subKvs.Count-1].Tok;
                        nextToken = tok.PeekAhead();
                        // Stops when nothing has been collected yet and the tokenizer reports no
                        // further token.
                        if (prevToken == Tokenizer.TOKEN.TK_END && nextToken == Tokenizer.TOKEN.TK_END)
                            break;
                        // Inside the group, a token is destructive if the whole group is, or if it
                        // touches *, / or -; + and % leave it free.
                        var checkForArith = isDestructive;
                        checkForArith |= prevToken == Tokenizer.TOKEN.TK_MULT_OP;
                        checkForArith |= prevToken == Tokenizer.TOKEN.TK_DIV_OP;
                        checkForArith |= prevToken == Tokenizer.TOKEN.TK_SUB_OP;
                        checkForArith |= nextToken == Tokenizer.TOKEN.TK_MULT_OP;
                        checkForArith |= nextToken == Tokenizer.TOKEN.TK_DIV_OP;
                        checkForArith |= nextToken == Tokenizer.TOKEN.TK_SUB_OP;
                        subKvs.Add(new KeyValue(curTok, tok.TokenAsStr, checkForArith));
                    }

                    // A group holding a single token, such as "(a)", loses its first '(' and last
                    // ')', so a becomes a plain token.
                    if(idCount == 1)
                    {
                        // get rid of the parens
                        for(var i = 0; i < subKvs.Count; i++)
                        {
                            if(subKvs[i].Tok == Tokenizer.TOKEN.TK_OPEN_PAREN)
                            {
                                subKvs.RemoveAt(i);
                                break;
                            }
                        }
                        for(var i = subKvs.Count-1; i >= 0; i--)
                        {
                            if (subKvs[i].Tok == Tokenizer.TOKEN.TK_CLOSE_PAREN)
                            {
                                subKvs.RemoveAt(i);
                                break;
                            }
                        }
                    }

                    // Paren pairs that are not destructive are dropped, so "(a+b)+c" flattens to
                    // a, +, b, +, c for macro matching.
                    StripParens(subKvs);
                    tokens.AddRange(subKvs);
                    // Resumes scanning right after this group's ')'.
                    tok.CurrentIndex = close + 1;
                }
                else
                {
                    // Outside parens, a token is destructive when it touches *, / or -, or when an
                    // identifier and a number sit side by side; prevToken includes any "*"
                    // inserted just before.
                    var prevToken = tokens.Count == 0 ? Tokenizer.TOKEN.TK_END : tokens[tokens.Count-1].Tok;
                    var nextToken = tok.PeekAhead();
                    var isDestructive = false;

                    isDestructive |= prevToken == Tokenizer.TOKEN.TK_MULT_OP;
                    isDestructive |= prevToken == Tokenizer.TOKEN.TK_DIV_OP;
                    isDestructive |= prevToken == Tokenizer.TOKEN.TK_SUB_OP;
                    isDestructive |= nextToken == Tokenizer.TOKEN.TK_MULT_OP;
                    isDestructive |= nextToken == Tokenizer.TOKEN.TK_DIV_OP;
                    isDestructive |= nextToken == Tokenizer.TOKEN.TK_SUB_OP;
                    isDestructive |= curToken == Tokenizer.TOKEN.TK_IDENTIFIER && nextToken == Tokenizer.TOKEN.TK_NUMBER;
                    isDestructive |= curToken == Tokenizer.TOKEN.TK_NUMBER && nextToken == Tokenizer.TOKEN.TK_IDENTIFIER;
                    tokens.Add(new KeyValue(curToken, tok.TokenAsStr, isDestructive));

                    // An identifier directly followed by a number, or the reverse, gets an
                    // explicit destructive "*", so the rebuilt text spells the product out.
                    if((curToken == Tokenizer.TOKEN.TK_IDENTIFIER && nextToken == Tokenizer.TOKEN.TK_NUMBER) || 
                        (curToken == Tokenizer.TOKEN.TK_NUMBER && nextToken == Tokenizer.TOKEN.TK_IDENTIFIER))
                    {
                        tokens.Add(new KeyValue(Tokenizer.TOKEN.TK_MULT_OP, "*", true));
                    }
                }
                curToken = tok.GetNext();
            }

            // SimplifySubExpression always overwrites expr with text rebuilt from the collected
            // tokens, whether or not a macro matched.
            SimplifySubExpression(tokens, ref expr);
            return expr;
        }

        /// <summary>
        /// For each macro whose variables all appear as free summands (not destructive and not
        /// preceded by "-"), removes those summands and appends the macro id. If no macro matches,
        /// the expression is rebuilt from the tokens and any leading operator other than "-", or
        /// trailing operator, is dropped.
        /// </summary>
        private bool SimplifySubExpression(List<KeyValue> ids, ref string subExpr)
        {
            // Matching works on a copy so that ids stays untouched for the no-match rebuild below.
            var found = false;
            var copy = new List<KeyValue>(ids);
            // Macros are tried in creation order, each on what earlier matches left, so one
            // expression can absorb several macros.
            foreach (var macro in _macros)
            {
                // A macro without variables would match with a count of zero, so it is skipped.
                if(macro.Vars.Length == 0) continue;

                //collect
                var foundCount = 0;
                // Restoring this snapshot after a partial match clears the Remove marks that the
                // failed macro set.
                var checkpoint = new List<KeyValue>(copy);
                foreach (var var in macro.Vars)
                {
                    // Each variable takes the first eligible token with the same text; the token
                    // is marked rather than deleted, so indices stay valid during the search.
                    for (var idx = 0; idx < copy.Count; idx++)
                    {
                        if(copy[idx].Destructive || var.Id != copy[idx].Id) continue;
                        // A summand preceded by "-" is subtracted and cannot count toward the sum;
                        // at index 0 there is no preceding token, so the token itself is checked.
                        if(copy[idx == 0 ? idx : idx-1].Tok == Tokenizer.TOKEN.TK_SUB_OP) continue;

                        ++foundCount;
                        var destructive = new KeyValue(copy[idx].Tok, copy[idx].Id, copy[idx].Destructive, true);
                        copy[idx] = destructive;
                        break;
                    }
                }

                // Every variable of the macro must be found; otherwise the marks are undone and
                // the next macro is tried.
                if (foundCount != macro.Vars.Length) { copy = new List<KeyValue>(checkpoint); continue; }
                
                found = true;
                //remove
                RemoveTokens(copy);

                //add
                subExpr = "";
                // Everything was absorbed; for example, "a+b" with S of a and b becomes just "S".
                if (copy.Count == 0)
                {
                    subExpr += macro.Id;
                    copy.Add(new KeyValue(Tokenizer.TOKEN.TK_IDENTIFIER, macro.Id, false));
                }
                else
                {
                    // If removal left an operator in front, as "a+b+c" leaves "+c", the id goes
                    // first to give "S+c". Otherwise it is appended, with a "+" added when the
                    // last token is an operand; "c+a+b" leaves "c+" and gives "c+S".
                    if(IsOperator(copy[0].Tok))
                    {
                        copy.Insert(0, new KeyValue(Tokenizer.TOKEN.TK_IDENTIFIER, macro.Id, false));
                    }
                    else
                    {
                        if (copy[copy.Count - 1].Tok == Tokenizer.TOKEN.TK_IDENTIFIER || copy[copy.Count - 1].Tok == Tokenizer.TOKEN.TK_NUMBER)
                            copy.Add(new KeyValue(Tokenizer.TOKEN.TK_PLUS_OP, "+", false));
                        copy.Add(new KeyValue(Tokenizer.TOKEN.TK_IDENTIFIER, macro.Id, false));
                    }
                    // regen subexpr here
                    var prevTok = Tokenizer.TOKEN.TK_UNKNOWN;
                    foreach (var collected in copy)
                    {
                        // Identical operators that end up adjacent after removal are written once.
                        if(!IsOperator(collected.Tok) || collected.Tok != prevTok)
                            subExpr += collected.Id;
                        prevTok = collected.Tok;
                    }
                }
            }

            if(!found)
            {
                // When no macro matched, the output is rebuilt from the original tokens, so
                // inserted "*" tokens and kept parens appear; for example, "2(a+b)" comes back as
                // "2*(a+b)".
                var builtStr = "";
                var prevTok = Tokenizer.TOKEN.TK_UNKNOWN;
                for(var i = 0; i < ids.Count; i++)
                {
                    var collected = ids[i];
                    // A leading operator other than "-", and any trailing operator, are left out
                    // but still recorded in prevTok.
                    if(IsOperator(collected.Tok) && collected.Tok != Tokenizer.TOKEN.TK_SUB_OP && i==0 || 
                        IsOperator(collected.Tok) && i==ids.Count-1) { prevTok = collected.Tok; continue; }
                    if(!IsOperator(collected.Tok) || collected.Tok != prevTok)
                        builtStr += collected.Id;
                    prevTok = collected.Tok;
                }
                subExpr = builtStr;

            }

            return found;
        }

        /// <summary>
        /// Deletes the tokens marked Remove together with the operators that joined them. An
        /// operator goes when both neighbours are marked, when the token before it is the marked
        /// first token, or when the token after it is the marked last token.
        /// </summary>
        private static void RemoveTokens(List<KeyValue> ids)
        {

            for(var i=0; i < ids.Count; i++)
            {
                var curKv = ids[i];
                // Only arithmetic operators are candidates in this first pass.
                if (curKv.Tok != Tokenizer.TOKEN.TK_PLUS_OP && curKv.Tok != Tokenizer.TOKEN.TK_SUB_OP &&
                    curKv.Tok != Tokenizer.TOKEN.TK_MULT_OP && curKv.Tok != Tokenizer.TOKEN.TK_DIV_OP &&
                    curKv.Tok != Tokenizer.TOKEN.TK_MOD_OP)
                    continue;
                // At either end the missing neighbour index is clamped to the operator's own
                // index.
                var prevIdx = i == 0 ? 0 : i-1;
                var nextIdx = i+1 == ids.Count ? i : i+1;
                if((prevIdx == 0 && ids[prevIdx].Remove) || (nextIdx == ids.Count - 1 && ids[nextIdx].Remove) 
                    || (ids[prevIdx].Remove && ids[nextIdx].Remove))
                    ids.RemoveAt(i);
            }

            //remove
            for (var idsIdx = ids.Count-1; idsIdx >= 0; idsIdx--)
            {
                // Walks backwards so that RemoveAt does not shift entries not yet visited.
                if(ids[idsIdx].Remove)
                    ids.RemoveAt(idsIdx);
            }
        }

        /// <summary>
        /// Drops paren pairs that are not destructive. A pair with a destructive '(' or ')' is
        /// kept, and everything between them is marked destructive so that macro matching leaves
        /// its contents alone.
        /// </summary>
        private static void StripParens(List<KeyValue> ids)
        {
            var removal = new List<KeyValue>();
            for(var i = 0; i < ids.Count; i++)
            {
                if (ids[i].Tok != Tokenizer.TOKEN.TK_OPEN_PAREN) continue;

                var openIdx = i;
                // The search starts after the '(' so that the result is its own matching ')'.
                var closeIdx = MatchingCloseParen(ids, openIdx + 1);
                if (ids[openIdx].Destructive || ids[closeIdx].Destructive)
                {
                    for (var j = openIdx; j <= closeIdx; j++)
                        ids[j] = new KeyValue(ids[j].Tok, ids[j].Id, true, ids[j].Remove);
                    // We can set idx=closeIdx b/c the next id cannot be a '(' as parens are destructive
                    // (a)(b) results in removal.Add(a) and removal.Add(b) being executed, but since neither are
                    // destructive then 'a' and 'b' are set to be destructive, which implies that '('a')' remains
                    // unaffected.
                    i = closeIdx;
                    continue;
                }

                // List.Remove on a struct compares field values, so each queued entry deletes the
                // first paren token equal to it.
                removal.Add(ids[openIdx]);
                removal.Add(ids[closeIdx]);
            }

            foreach (var kv in removal)
                ids.Remove(kv);
        }

        /// <summary>
        /// Scans from just past a '(' and recurses over nested pairs; returns the index of the
        /// matching ')', or ids.Count when none exists.
        /// </summary>
        private static int MatchingCloseParen(List<KeyValue> ids, int curIndex)
        {
            for (; curIndex < ids.Count; ++curIndex)
            {
                if (ids[curIndex].Tok == Tokenizer.TOKEN.TK_OPEN_PAREN)
                {
                    curIndex++;
                    curIndex = MatchingCloseParen(ids, curIndex);
                }
                else if(ids[curIndex].Tok == Tokenizer.TOKEN.TK_CLOSE_PAREN)
                    return curIndex;
            }
            return curIndex;
        }
        /// <summary>
        /// The same scan on characters: for "(a(b)c)" from index 1, the nested pair at 2..4 is
        /// skipped and 6 is returned; expr.Length is returned when unmatched.
        /// </summary>
        private static int MatchingCloseParen(int curIndex, string expr)
        {
            for (; curIndex < expr.Length; ++curIndex)
            {
                if (expr[curIndex] == '(')
                {
                    curIndex++;
                    curIndex = MatchingCloseParen(curIndex, expr);
                }
                else if (expr[curIndex] == ')')
                    return curIndex;
            }
            return curIndex;
        }
        /// <summary>
        /// The mirror scan, going backwards from just before a ')'; returns the '(' index, or -1
        /// when none exists.
        /// </summary>
        private static int MatchingOpenParen(int curIndex, string expr)
        {
            for (; curIndex >= 0; --curIndex)
            {
                if (expr[curIndex] == ')')
                {
                    curIndex--;
                    curIndex = MatchingOpenParen(curIndex, expr);
                }
                else if (expr[curIndex] == '(')
                    return curIndex;
            }
            return curIndex;
        }

        // '(' and ')'character will have different handling
        private static bool IsDestructive(Tokenizer.TOKEN prevToken, Tokenizer.TOKEN nextToken)
        {
            // A group touching an identifier or number (an implicit product), or *, / or -, on
            // either side is destructive; +, % and parens are not.
            return
                prevToken == Tokenizer.TOKEN.TK_IDENTIFIER ||
                prevToken == Tokenizer.TOKEN.TK_NUMBER ||
                prevToken == Tokenizer.TOKEN.TK_MULT_OP ||
                prevToken == Tokenizer.TOKEN.TK_DIV_OP ||
                prevToken == Tokenizer.TOKEN.TK_SUB_OP ||
                nextToken == Tokenizer.TOKEN.TK_IDENTIFIER ||
                nextToken == Tokenizer.TOKEN.TK_NUMBER ||
                nextToken == Tokenizer.TOKEN.TK_MULT_OP ||
                nextToken == Tokenizer.TOKEN.TK_DIV_OP ||
                nextToken == Tokenizer.TOKEN.TK_SUB_OP;
        }
        /// <summary>
        /// Parens do not count as operators here.
        /// </summary>
        private static bool IsOperator(Tokenizer.TOKEN token)
        {
            return token == Tokenizer.TOKEN.TK_PLUS_OP || token == Tokenizer.TOKEN.TK_SUB_OP ||
                    token == Tokenizer.TOKEN.TK_MULT_OP || token == Tokenizer.TOKEN.TK_DIV_OP ||
                    token == Tokenizer.TOKEN.TK_MOD_OP;
        }

        // Foreach client call on Simplify(expr){ InternalSimplify(expr); CleanupCalc(expr); }
        // CleanupCalc must be the last thing called in Simplify(expr); otherwise, the calculation
        // will only produce a single string which is undesirable.
        private static bool AllOperatorsOrEmpty(string test)
        {
            var tok = new Tokenizer(test);
            var curToken = tok.GetNext();
            while(curToken != Tokenizer.TOKEN.TK_END)
            {
                // True for empty text and for text made only of operators, zero numbers, parens
                // and unknown tokens, such as "(0+0)" or "*"; any identifier or non-zero number
                // makes it false.
                if (!IsOperator(curToken) && !IsZero(curToken, tok.TokenAsStr) &&
                    curToken != Tokenizer.TOKEN.TK_UNKNOWN && curToken != Tokenizer.TOKEN.TK_OPEN_PAREN && 
                    curToken != Tokenizer.TOKEN.TK_CLOSE_PAREN)
                    return false;
                curToken = tok.GetNext();
            }
            return true;
        }
        
        private static bool IsZero(Tokenizer.TOKEN token, string curValue)
        {
            // Adjusts the text for the current thread culture before double.TryParse parses it
            // with that same culture.
            SktEvaluator.SwapToCultureDelimiters(Thread.CurrentThread.CurrentCulture, ref curValue);
            // Only a number token that parses can count; EQ0 then decides whether it is zero.
            if (token != Tokenizer.TOKEN.TK_NUMBER || !double.TryParse(curValue, out var value)) return false;
            return value.EQ0();
        }

        /// <summary>
        /// Removes operators that have a zero or empty operand. For + and -, only the zero side is
        /// removed. For *, / the whole span is removed, so, for example, "a*0" disappears
        /// completely. Any leftover leading or trailing +, /, * or % is trimmed, and a result that
        /// is only operators becomes "".
        /// </summary>
        private string CleanupCalc(string calc)
        {
            var ret = calc;
            var tok = new Tokenizer(calc);
            var curToken = tok.GetNext();
            // Scans the unchanged calc for +, -, * and / (not %) but applies removals to ret, so
            // all positions refer to calc.
            while(curToken != Tokenizer.TOKEN.TK_END)
            {
                if (curToken != Tokenizer.TOKEN.TK_PLUS_OP && curToken != Tokenizer.TOKEN.TK_SUB_OP &&
                    curToken != Tokenizer.TOKEN.TK_DIV_OP && curToken != Tokenizer.TOKEN.TK_MULT_OP)
                {
                    curToken = tok.GetNext();
                    continue;
                }

                // The tokenizer's peek calls fill these with the neighbours' positions and texts;
                // a paren neighbour later widens its span to the whole group.
                var prevIdx = -1;
                var tmpPrevIdx = -1;
                var nextIdx = -1;
                var tmpNextIdx = -1;
                var prevParenEval = "";
                var nextParenEval = "";
                var tmpPrevTokAsStr = "";
                var tmpNextTokAsStr = "";

                var prevToken = tok.PeekBack(ref prevIdx, ref tmpPrevIdx, ref tmpPrevTokAsStr);
                var nextToken = tok.PeekAhead(ref nextIdx, ref tmpNextIdx, ref tmpNextTokAsStr);

                // A group before the operator is simplified recursively and counts as zero when
                // the result holds only operators, zeros or nothing, as in "(0)*a".
                if(prevToken == Tokenizer.TOKEN.TK_CLOSE_PAREN)
                {
                    tmpPrevIdx = prevIdx;
                    prevIdx = MatchingOpenParen(tmpPrevIdx - 1, calc);
                    prevParenEval = InternalSimplify(calc.Substring(prevIdx, tmpPrevIdx - prevIdx + 1));
                }
                if(nextToken == Tokenizer.TOKEN.TK_OPEN_PAREN)
                {
                    tmpNextIdx = MatchingCloseParen(nextIdx + 1, calc);
                    nextParenEval = InternalSimplify(calc.Substring(nextIdx, tmpNextIdx - nextIdx + 1));
                }
                var prevTokenAsStrIsZero = false;
                var nextTokenAsStrIsZero = false;
                if (prevParenEval.Length != 0)
                    prevTokenAsStrIsZero = AllOperatorsOrEmpty(prevParenEval);
                if (nextParenEval.Length != 0)
                    nextTokenAsStrIsZero = AllOperatorsOrEmpty(nextParenEval);
                // A neighbour that is itself an operator counts as an empty operand.
                prevTokenAsStrIsZero |= IsOperator(prevToken) || IsZero(prevToken, tmpPrevTokAsStr);
                nextTokenAsStrIsZero |= IsOperator(nextToken) || IsZero(nextToken, tmpNextTokAsStr);

                // For * and / a single zero or empty side removes the whole span; string.Replace
                // removes every occurrence of that text in ret, not only this one.
                if (curToken != Tokenizer.TOKEN.TK_PLUS_OP && curToken != Tokenizer.TOKEN.TK_SUB_OP && (prevTokenAsStrIsZero || nextTokenAsStrIsZero))
                    ret = ret.Replace(calc.Substring(prevIdx, tmpNextIdx - prevIdx), "");
                if (curToken == Tokenizer.TOKEN.TK_PLUS_OP && prevTokenAsStrIsZero)
                    ret = ret.Replace(calc.Substring(prevIdx, nextIdx - prevIdx), "");
                // A zero before "-" is replaced by the "-" itself, so the right operand keeps its
                // sign: "0-a" becomes "-a".
                if (curToken == Tokenizer.TOKEN.TK_SUB_OP && prevTokenAsStrIsZero)
                    ret = ret.Replace(calc.Substring(prevIdx, nextIdx - prevIdx), tok.TokenAsStr);
                // A leading "-" has no token before it, so the span it removes starts at the "-".
                if (tmpPrevIdx < 0) tmpPrevIdx = 0;
                // A zero after + or - is removed along with its operator; for example, "a+0"
                // becomes "a".
                if ((curToken == Tokenizer.TOKEN.TK_PLUS_OP || curToken == Tokenizer.TOKEN.TK_SUB_OP) && nextTokenAsStrIsZero)
                    ret = ret.Replace(calc.Substring(tmpPrevIdx, tmpNextIdx - tmpPrevIdx), "");

                curToken = tok.GetNext();
            }

            // Removals can leave operators at the ends; a leading "-" is kept.
            ret = ret.TrimStart(SYMBOL_ARRAY);
            ret = ret.TrimEnd(SYMBOL_ARRAY);
            // Text left with only operators or zeros, such as "0", collapses to an empty string.
            return AllOperatorsOrEmpty(ret) ? "" : ret;
        }
    }
}
