/*
 * Evaluates a parsed rule, held as the expression list _exprs, against an item, or against an
 * activity for expressions on activity properties. Evaluate starts the walk. RecursiveEvaluate
 * steps through _exprs with a shared index, going down one level when exprLevel rises and
 * returning when opLevel falls. At each level it combines results with a single logical operator
 * and stops early once the result is settled. EvaluateExpr evaluates one entry by reading a
 * property value and comparing it with the expression's constant.
 */
namespace Sketch.Busi {
	public class RuleParserMigrate : RuleParser {
		/// <summary>
		/// Evaluates a single expression against the item, or against the activity when the
		/// expression refers to an activity property.
		/// </summary>
		public bool EvaluateExpr( int idx, ItemDepr item, BaseMigrate pObj, ItemActivityDepr pAct ) {
			BaseMigrate pBase = item;
			EXPR expr = _exprs[ idx ];
			SKT_PROP_TYPE_DEPR_NEW type = SKT_PROP_TYPE_DEPR_NEW.SKPROP_OPTION;
			int iValue = 0;
			string strValue = "";

			// For an activity property the lookup target becomes pAct. If there is no activity,
			// the expression is false.
			if ( expr.identType != IDENTIFIER_TYPE.OBJECT_QTY ) {
				// find the object or activity to retrieve the prop value
				if ( expr.identType == IDENTIFIER_TYPE.ACT_PROP ) {
					pBase = pAct;

					if ( pBase == null ){
						return false;
                    }
				}
			}

			// An OBJECT_QTY expression skips the property lookup, so the type stays OPTION and
			// iValue stays 0, and the comparison below runs against 0.
			if ( expr.identType != IDENTIFIER_TYPE.OBJECT_QTY ) {
				PropertyDepr pp = new PropertyDepr();
				int id = pBase.GetPropertyID( expr.propName );
				// An id of 0 from GetPropertyID, or a failed GetProperty call, makes the
				// expression false.
				if ( id == 0 ) {
					return false;
                }
				if ( !pBase.GetProperty( id, pp )) {
					return false;
                }

				type = pp.GetPropType();

				// For property id 4 the comparison uses pBase.PersistName as text instead of the
				// property's stored value.
				if ( id == 4 ) {
					type = SKT_PROP_TYPE_DEPR_NEW.SKPROP_TEXT;
					strValue = pBase.PersistName;
				} else if ( type == SKT_PROP_TYPE_DEPR_NEW.SKPROP_TEXT ) {
					strValue = pp.GetValue();
				} else {
					// Any non-text type is read through GetValueS32, so a stored "12 cm" compares
					// as 12.
					iValue = pp.GetValueS32();
                }
            }

			switch ( type ) {
				case SKT_PROP_TYPE_DEPR_NEW.SKPROP_YESNO:
					if ( expr.op != (byte)Tokenizer.TOKEN.TK_EQUAL ) {
						return false;
                    }
					// Only equality is accepted, and any nonzero value counts as yes. For example,
					// iValue 3 with expr.value 1 gives false ^ true, which is true. iValue 3 with
					// expr.value 0 gives false ^ false, which is false.
					return( iValue == 0 ) ^ ( expr.value != 0 );
				case SKT_PROP_TYPE_DEPR_NEW.SKPROP_INTEGER:
				case SKT_PROP_TYPE_DEPR_NEW.SKPROP_MEASURE:
				case SKT_PROP_TYPE_DEPR_NEW.SKPROP_OPTION: {
						switch ( expr.op ) {
							case (byte)Tokenizer.TOKEN.TK_LESS:
								return iValue < expr.value;
							case (byte) Tokenizer.TOKEN.TK_LESS_EQ:
								return iValue <= expr.value;
							case (byte) Tokenizer.TOKEN.TK_GTR:
								return iValue > expr.value;
							case (byte) Tokenizer.TOKEN.TK_GTR_EQ:
								return iValue >= expr.value;
							case (byte) Tokenizer.TOKEN.TK_NOT_EQ:
								return iValue != expr.value;
							case (byte) Tokenizer.TOKEN.TK_EQUAL:
								return iValue == expr.value;
							default:
								return false;
						}
					}
				case SKT_PROP_TYPE_DEPR_NEW.SKPROP_TEXT:
					switch ( expr.op ) {
						case (byte) Tokenizer.TOKEN.TK_NOT_EQ:
							// Text supports only equal and not-equal, and both compare without
							// regard to case.
							return ( string.Compare( expr.valueStr, strValue, true ) != 0 );
						case (byte) Tokenizer.TOKEN.TK_EQUAL:
							return ( string.Compare( expr.valueStr, strValue, true ) == 0 );
						default:
							return false;
					}
				default:
					return false;
			}
		}

		public bool Evaluate( ItemDepr item, BaseMigrate pObj, ItemActivityDepr pAct ) {
			int i = 0;

			// A rule with no expressions always passes.
			if ( _exprs.Count == 0 ) {
				return true;
			}

			return RecursiveEvaluate( item, pObj, pAct, ref i, 0 );
		}

		/// <summary>
		/// The index i is passed by ref so that, after a nested group returns, the caller continues
		/// from where that group stopped. This is why expr is read again after the recursive call.
		/// </summary>
		public bool RecursiveEvaluate(ItemDepr item, BaseMigrate pObj, ItemActivityDepr pAct, ref int i, int level ) {
			EVAL_EXPR expr = _exprs[ i ];
			bool bSub;
			int logOp = 0;

			for ( ; ; ) {
				if ( expr.exprLevel > level ) {
					bSub = RecursiveEvaluate( item, pObj, pAct, ref i, level + 1 );
					expr = _exprs[ i ];
				} else {
					bSub = EvaluateExpr( i, item, pObj, pAct );
				}

				// An opLevel below the current level ends this group, and the result of the last
				// operand becomes the group's result.
				if ( expr.opLevel < level ) {
					return bSub;
				}

				//
				// The first logical operand sets the expected op for the rest of
				// the expressions at this level...
				//
				if ( logOp == 0 ) {
					// The first operator seen fixes the operator for this level. If AND and OR are
					// mixed at the same level, the result is false.
					logOp = expr.logicalOp;
				} else if ( expr.logicalOp != logOp ) {
					return false;
				}

				// A false operand under AND, or a true operand under OR, decides the group. The
				// loop then skips every remaining entry whose opLevel is at or above this level.
				if ( ( ( !bSub ) && ( logOp == (int) Tokenizer.TOKEN.TK_AND ) )
					|| ( ( bSub ) && ( logOp == (int) Tokenizer.TOKEN.TK_OR ) ) ) {
					while ( expr.opLevel >= level ) {
						if ( i >= _exprs.Count ) {
							return false;
						}

						expr = _exprs[ ++i ];
					}

					return bSub;
				}

				// Moves on to the next operand at this level.
				expr = _exprs[ ++i ];
			}
		}
	}
}
